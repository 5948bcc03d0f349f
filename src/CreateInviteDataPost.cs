/*
 * Sends invite data for an inviter and passes the resulting CreateInviteDataReceived, with the
 * transaction, to OnReceivedResponseEvent. SetInviteData must be called first to supply the
 * parameters.
 */
using UnityEngine;

public class CreateInviteDataPost : WWWPostBaseModel, IWWWOperator
{
    public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent;

	public CreateInviteDataPost():base(){}

    public override string ApiName
    {
        get
        {
            return "friend/create_invite_data.php";
        }
    }

    public string RequestURL
    {
        get { return ApiName; }
    }

    /// <summary>
    /// 招待データ登録API
    /// /friend/create_invite_data.php
    /// </summary>
    public void SetInviteData(string _inviterId,string _timestamp)
    {
        AddParam("inviter_user_id", _inviterId);
        // _timestamp must not be null, because ToString is called on it.
        AddParam("timestamp", _timestamp.ToString());
        // pl is always sent with the same fixed value.
        AddParam("pl", "eclair");
    }



	public void Response(HttpTransaction transaction, WWW www)
	{
		// Created before the state check, so on failure the handler receives an unconverted model.
		CreateInviteDataReceived model = new CreateInviteDataReceived();
		
		if (transaction.State == HttpTransaction.TransactionState.SUCCESS) 
		{
			model.ConvertToModel(www.text, true);
		}
		
		// イベントがセットされていれば
		if (OnReceivedResponseEvent != null)
		{
			// イベントを発生
			OnReceivedResponseEvent(transaction, model);
		}
		
	    www.Dispose();
    }

	public void Progress(float p)
	{
	}
}
