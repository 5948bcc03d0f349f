/*
 * Calls other/get_server_time.php. On success a GetServerTimeReceived is filled with the list of
 * valid functions. The model is passed to OnReceivedResponseEvent if set, and the WWW is disposed
 * afterwards.
 */
using System;
using UnityEngine;

public class GetServerTimePost : WWWPostBaseModel, IWWWOperator
{
	public override string ApiName { get { return "other/get_server_time.php"; } }

	public string RequestURL { get { return ApiName; } }

	public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent;

	public void Response(HttpTransaction transaction, WWW www)
	{
		GetServerTimeReceived res = new GetServerTimeReceived();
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
