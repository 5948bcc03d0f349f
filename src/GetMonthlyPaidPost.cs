using System;
using UnityEngine;


/// <summary>
/// Queries the monthly plan status.
/// </summary>
public class GetMonthlyPaidPost : WWWPostBaseModel, IWWWOperator
{
	public override string ApiName { 
		get 
		{
			return "payment/get_monthly_paid.php";
		}
	}
	
	public string RequestURL { 
		get 
		{
			return ApiName;
		}
	}


	public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent;


	public void Response(HttpTransaction transaction, WWW www)
	{
		GetMonthlyPaidReceived res = new GetMonthlyPaidReceived();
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
