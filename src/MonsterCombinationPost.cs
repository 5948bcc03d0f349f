/*
 * Sends two monster primary IDs and a ticket ID to monster/combination.php and reports a
 * MonsterCombinationReceived through OnReceivedResponseEvent. SetCoupling must be called before
 * sending. Response fills the model only on success and disposes the WWW after the handler runs.
 */
using System;
using UnityEngine;

public class MonsterCombinationPost : WWWPostBaseModel, IWWWOperator
{
	public override string ApiName { get { return "monster/combination.php"; } }
	public string RequestURL { get { return ApiName; } }

	public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent;

	/// <summary>
	/// The left monster is sent as primary_id1, the right as primary_id2 and the ticket as
	/// primary_idticket.
	/// </summary>
	public void SetCoupling(int leftMonsterPrimaryId, int rightMonsterPrimaryId, int ticketId )
	{
		AddParam("primary_id1", leftMonsterPrimaryId);
		AddParam("primary_id2", rightMonsterPrimaryId);
		AddParam("primary_idticket", ticketId);
	}

	public void Response(HttpTransaction transaction, WWW www)
	{
		MonsterCombinationReceived res = new MonsterCombinationReceived();
		if (transaction.State == HttpTransaction.STATE.Succeeded)
		{
			res.ConvertToModel(www.text);
			res.ToString();
		}

		if (OnReceivedResponseEvent != null)
		{
			OnReceivedResponseEvent(transaction, res);
		}

		www.Dispose();
	}

	public void Progress(float p) { }
}
