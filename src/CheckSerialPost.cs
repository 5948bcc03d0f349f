using System;
using UnityEngine;

/// <summary>
/// Submits a serial code. The result is conveyed only by the transaction state.
/// </summary>
public class CheckSerialPost : WWWPostBaseModel, IWWWOperator
{
	public override string ApiName { get { return "other/check_serial.php"; } }
	public string RequestURL { get { return ApiName; } }

    public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent;

	public void SetSerialKey(string serial)
	{
		AddParam("serial", serial);
	}


	public void Response(HttpTransaction transaction, WWW www)
	{
		CheckSerialReceived res = new CheckSerialReceived();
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
