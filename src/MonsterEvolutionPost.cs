/*
 * Builds an evolution request for monster/evolution.php from a base monster, an evolution master
 * ID and up to five materials. It then hands a MonsterEvolutionReceived to
 * OnReceivedResponseEvent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class MonsterEvolutionPost : WWWPostBaseModel, IWWWOperator
{
	public override string ApiName { get { return "monster/evolution.php"; } }
	public string RequestURL { get { return ApiName; } }

	public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent;

	public void SetBaseMonsterPrimaryId(int primaryId)
	{
		AddParam("base_id", primaryId);
	}

	public void SetMonsterEvolutionMastersId(int _evolutionMastersId)
	{
		AddParam("evolution_masters_id", _evolutionMastersId);
	}



	/// <summary>
	/// Always sends material1_id through material5_id. With IDs {12, 34} it sends 12 and 34 first
	/// and 0 for the other three; any ID past the fifth is dropped.
	/// </summary>
	public void SetMaterialId(List<int> primaryIds)
	{
		for (int i = 0; i < 5; i++ )
		{
			if( i < primaryIds.Count )
			{
				AddParam("material" + (i + 1) + "_id", primaryIds[i].ToString() );
			}
			else
			{
				AddParam("material" + (i + 1) + "_id", 0 );
			}
		}
	}

	public void Response(HttpTransaction transaction, WWW www)
	{
		MonsterEvolutionReceived res = new MonsterEvolutionReceived();
		if (transaction.State == HttpTransaction.STATE.Succeeded)
		{
			res.ConvertToModel(www.text);
		}

		// The handler is called without a null check, so it must be set before the response
		// arrives.
		OnReceivedResponseEvent(transaction, res);
		www.Dispose();
	}

    public void Progress(float p) { }
}
