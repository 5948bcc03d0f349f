/*
 * Sets the leader monster through monster/set_leader.php, sending the ID as primary_id. A
 * data-less SetLeaderReceived is passed to OnReceivedResponseEvent if one is set, and the WWW is
 * disposed.
 */
using System;
using UnityEngine;

public class SetLeaderPost : WWWPostBaseModel, IWWWOperator
{
	public override string ApiName { get { return "monster/set_leader.php"; } }

	public string RequestURL { get { return ApiName; } }

	public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent;


    public void SetLeaderPrimaryID(int _primaryId)
    {
        AddParam("primary_id", _primaryId);
    }

	public void Response(HttpTransaction transaction, WWW www)
	{
		SetLeaderReceived res = new SetLeaderReceived();
		if (transaction.State == HttpTransaction.STATE.Succeeded)
		{
			res.ConvertToModel(www.text);
		}

		if (OnReceivedResponseEvent != null)
		{
			OnReceivedResponseEvent (transaction, res);
		}

		www.Dispose();
	}

	public void Progress(float p) { }
}
