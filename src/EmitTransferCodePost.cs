/*
 * Requests a transfer code from other/emit_transfar_code.php and adds no parameters of its own.
 * Response fills an EmitTransferCodeReceived only on success, so after a failure the handler gets
 * a model whose EmitCode is null. The WWW is disposed afterwards.
 */
using System;
using UnityEngine;

public class EmitTransferCodePost : WWWPostBaseModel, IWWWOperator
{
	public override string ApiName { get { return "other/emit_transfar_code.php"; } }
	public string RequestURL { get { return ApiName; } }

    public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent;

	public void Response(HttpTransaction transaction, WWW www)
	{
		EmitTransferCodeReceived res = new EmitTransferCodeReceived();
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
