/*
 * Posts a product ID as product_name to payment/provision_add_stone.php. The
 * ProvisionAddStoneReceived is filled only on success and passed to OnReceivedResponseEvent if one
 * is set.
 */
using System;
using UnityEngine;

public class ProvisionAddStonePost : WWWPostBaseModel , IWWWOperator
{
	public override string ApiName { 
		get 
		{
			return "payment/provision_add_stone.php";
		}
	}
	
	public string RequestURL { 
		get 
		{
			return ApiName;
		}
	}


	public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent;


	public void SetProductId( string id )
	{
		AddParam( "product_name" , id );
	}


	public void Response(HttpTransaction transaction, WWW www)
	{
		ProvisionAddStoneReceived res = new ProvisionAddStoneReceived();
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
