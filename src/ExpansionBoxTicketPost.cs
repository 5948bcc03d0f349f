/*
 * Posts a box expansion ticket request and passes the parsed box limit model to OnReceivedResponse
 * when one is set.
 */
using UnityEngine;
using System;

/// <summary>
/// ボックス拡張チケット購入
/// </summary>
public class ExpansionBoxTicketPost: WWWPostBaseModel, IWWWOperator
{
	public override string ApiName { get { return "ticket/expansion_box_ticket.php" ; }}
	public string RequestURL {  get { return ApiName; } }	
	
	public WWWPostBaseModel.ResponseHandler OnReceivedResponse;
			
	public void Response (HttpTransaction transaction, WWW www) {
		ExpansionBoxTicketReceived received = new ExpansionBoxTicketReceived();
		if (transaction.State == HttpTransaction.RequestResult.Success) {
			// Conversion runs only on success, so on failure BoxLimit stays 0.
			received.ConvertToModel( www.text, true);
		}
		if(this.OnReceivedResponse != null) this.OnReceivedResponse(transaction, received);
		
		www.Dispose ();
	}
	
	public void Progress (float p) {}
}
