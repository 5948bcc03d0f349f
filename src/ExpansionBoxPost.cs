/*
 * Sends a box expansion request to shop/expansion_box.php and passes an ExpansionBoxReceived,
 * holding the stone count and box limit, to OnReceivedResponseEvent.
 */
using System;
using UnityEngine;

public class ExpansionBoxPost : WWWPostBaseModel, IWWWPostReceiver, IWWWOperator
{
	public override string ApiName { 
		get 
		{
			return "shop/expansion_box.php";
		}
	}
	
	public string RequestURL { 
		get 
		{
			return ApiName;
		}
	}
	
	public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent { get; set; }
	
	public void Response (HttpTransaction transaction, WWW www)
	{
		ExpansionBoxReceived res = new ExpansionBoxReceived ();

		if (transaction.State == HttpTransaction.STATE.Succeeded) {
			res.ConvertToModel (www.text);
			res.ToString ();
		}

		// The handler is called without a null check, so it has to be set before the response
		// comes back.
		OnReceivedResponseEvent (transaction, res);

		www.Dispose ();
	}

	public void Progress (float p)
	{
	}
}
