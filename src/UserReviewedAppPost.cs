/*
 * Notifies other/user_reviewed_app.php that the user reviewed the app, with no parameters of its
 * own.
 */
using System;
using UnityEngine;

public class UserReviewedAppPost : WWWPostBaseModel, IWWWOperator
{
	public override string ApiName { get { return "other/user_reviewed_app.php"; } }
	public string RequestURL { get { return ApiName; } }

	public ResponseHandler OnReceivedResponse;


    public void Response(HttpTransaction transaction, WWW www)
	{
        UserReviewedAppReceived res = new UserReviewedAppReceived();
		if (transaction.State == HttpTransaction.STATE.Succeeded)
		{
            res.ConvertToModel(www.text);
		}

		// OnReceivedResponse is called without a null check, so it has to be set before the reply
		// arrives.
		OnReceivedResponse (transaction, res);

		www.Dispose();
	}

	public void Progress(float p) { }
}
