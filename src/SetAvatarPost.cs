/*
 * Sets the avatar monster through other/set_avatar.php, sending the value from SetAvatarMonsterId
 * as primary_id.
 */
using System;
using UnityEngine;

public class SetAvatarPost : WWWPostBaseModel, IWWWOperator
{
	public override string ApiName { get { return "other/set_avatar.php"; } }

	public string RequestURL { get { return ApiName; } }

	/// <summary>
	/// Typed as an Action taking SetAvatarReceived, unlike the ResponseHandler fields of the other
	/// senders, so handlers get the concrete model without a cast.
	/// </summary>
	public System.Action<HttpTransaction, SetAvatarReceived> OnReceivedResponseEvent;


	public void SetAvatarMonsterId(int monsterId)
	{
		AddParam("primary_id", monsterId);
	}


	public void Response(HttpTransaction transaction, WWW www)
	{
		SetAvatarReceived res = new SetAvatarReceived();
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
