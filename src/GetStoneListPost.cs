/*
 * Requests the stone product list and wraps the reply in GetStoneListReceived for
 * OnReceivedResponseEvent.
 */
using UnityEngine;
using System;

public class GetStoneListPost: WWWPostBaseModel, IWWWOperator
{
	public override string ApiName { get { return "payment/get_stone_list.php" ; }}
	public string RequestURL {  get { return ApiName; } }
	
	public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent;
	
	public void Response (HttpTransaction transaction, WWW www)
	{
		GetStoneListReceived recovery = new GetStoneListReceived ();
		if ( transaction.State == HttpTransaction.RequestResult.Success )
		{
			recovery.ConvertToModel(www.text, true);
		}
		// The handler is called with no null check, so it has to be assigned before the response
		// arrives.
		OnReceivedResponseEvent(transaction, recovery);
		
		www.Dispose ();
	}
	
	public void Progress (float progress)
	{
	}
}
