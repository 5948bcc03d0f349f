/*
 * Fetches the user's ticket lists and hands GetTicketListReceived to OnReceivedResponse when one
 * is set.
 */
using UnityEngine;
using System;

public class GetTicketListPost: WWWPostBaseModel, IWWWOperator
{
	
	public override string ApiName { get { return "ticket/get_ticket_list.php" ; }}
	public string RequestURL {  get { return ApiName; } }	
	
	public WWWPostBaseModel.ResponseHandler OnReceivedResponse;
			
	public void Response (HttpTransaction transaction, WWW www) {
		GetTicketListReceived received = new GetTicketListReceived();
		if (transaction.State == HttpTransaction.RequestResult.Success) {
			received.ConvertToModel( www.text, true);
		}
		if(this.OnReceivedResponse != null) this.OnReceivedResponse(transaction, received);
		
		www.Dispose ();
	}
	
	public void Progress (float p) {}
}
