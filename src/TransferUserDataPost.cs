using System;
using UnityEngine;

public class TransferUserDataPost : WWWPostBaseModel, IWWWOperator
{
	public override string ApiName { get { return "other/transfar_userdata.php"; } }

	public string RequestURL { get { return ApiName; } }

	public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent;


    /// <summary>
    /// SetUserId and SetUserKey must both run before sending, or that parameter is not added.
    /// </summary>
    public void SetUserId(int id)
    {
        AddParam("user_id", id);
    }

    public void SetUserKey(string key)
    {
        AddParam("user_key", key);
    }
   
	public void Response(HttpTransaction transaction, WWW www)
	{
		TransferUserDataReceived res = new TransferUserDataReceived();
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
