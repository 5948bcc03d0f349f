/*
 * Builds a training request for monster/training.php from a base monster and up to five material
 * IDs. SetBaseMonster keeps what CastClone returns for the base monster. On success, Response
 * attaches that value to the MonsterTrainingReceived as PrevBaseMonsterInstance before parsing.
 */
using System;
using UnityEngine;

public class MonsterTrainingPost : WWWPostBaseModel, IWWWOperator
{
	public override string ApiName { get { return "monster/training.php"; } }

	public string RequestURL { get { return ApiName; } }

	public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent;


    InventoryModel baseMonster;

	void SetBaseMonster(int primaryId)
	{
		AddParam("base_id", primaryId);
	}


    /// <summary>
    /// ベースモンスター
    /// </summary>
    /// <param name="monster"></param>
    public void SetBaseMonster(InventoryModel monster)
    {
        baseMonster = monster.CastClone();

        SetBaseMonster(monster.PrimaryID);
    }

	/// <summary>
	/// 素材モンスター
	/// </summary>
	/// <param name="primaryIds"></param>
	public void SetMaterialMonsterIDs(int[] primaryIds)
	{
		// Pads to five slots; {5, 6, 7} sends material1_id to material3_id as 5, 6 and 7, and 0
		// for material4_id and material5_id.
		for (int i = 0; i < 5; i++)
		{
			string monsterKeyName = string.Format("material{0}_id", i + 1);

			int primaryId = 0;
			if (i < primaryIds.Length)
			{
				primaryId = primaryIds[i];
			}

			AddParam(monsterKeyName, primaryId);
		}
	}

	public void Response(HttpTransaction transaction, WWW www)
	{
		MonsterTrainingReceived res = new MonsterTrainingReceived();
		if (transaction.State == HttpTransaction.STATE.Succeeded)
        {
            // Attached before parsing, and only when the transaction succeeded.
            res.PrevBaseMonsterInstance = baseMonster;
			res.ConvertToModel(www.text);
		}

		// The handler is invoked without a null check, so it must be assigned first.
		OnReceivedResponseEvent(transaction, res);
		www.Dispose();
	}

    public void Progress(float p) { }
}
