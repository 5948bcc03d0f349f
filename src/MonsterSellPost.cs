/*
 * Sends the monsters to sell to monster/sell.php as one comma-separated parameter. A
 * MonsterSellReceived is passed to OnReceivedResponseEvent if one is set.
 */
using System;
using UnityEngine;


public class MonsterSellPost : WWWPostBaseModel, IWWWOperator
{
	public override string ApiName { get { return "monster/sell.php"; } }
	public string RequestURL { get { return ApiName; } }

	public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent;

	/// <summary>
	/// Sets the sell monster ids.
	/// </summary>
	/// <param name="primaryIds">Primary identifiers.</param>
	public void SetSellMonsterIds(params int[] primaryIds)
	{
		// Each ID gets a trailing comma and the last comma is cut, so (3, 7, 9) becomes "3,7,9".
		// With no IDs, an empty string is sent.
		string ids = string.Empty;
		foreach (int i in primaryIds)
		{
			ids += i + ",";
		}
		if (ids.Length > 0)
		{
			ids = ids.Substring(0,ids.Length - 1 );
		}
		AddParam("user_monster_list_ids", ids);
	}

	public void Response(HttpTransaction transaction, WWW www)
	{
		MonsterSellReceived res = new MonsterSellReceived();
		if (transaction.State == HttpTransaction.STATE.Succeeded)
		{
			res.ConvertToModel(www.text);
		}

		if (OnReceivedResponseEvent != null)
		{
			OnReceivedResponseEvent(transaction, res);
		}

		www.Dispose();
	}

	public void Progress(float p) { }
}
