/*
 * Sends the new name from SetName to other/user_rename.php. An empty UserRenameReceived, filled
 * only on success, is passed to OnReceivedResponseEvent if one is set.
 */
using System;
using UnityEngine;

public class UserRenamePost : WWWPostBaseModel, IWWWOperator
{
	public override string ApiName { get { return "other/user_rename.php"; } }

	public string RequestURL { get { return ApiName; } }

	public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent;


    public void SetName(string name)
    {
        AddParam("name", name);
    }


	public void Response(HttpTransaction transaction, WWW www)
	{
		UserRenameReceived res = new UserRenameReceived();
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
