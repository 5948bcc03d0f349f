/*
 * Uses a stamina recovery ticket and hands StaminaRecoveryTicketReceived to OnReceivedResponse if
 * set.
 */
using UnityEngine;
using System;

/// <summary>
/// いにしえの薬利用
/// </summary>
public class StaminaRecoveryTicketPost: WWWPostBaseModel, IWWWOperator
{	
	public WWWPostBaseModel.ResponseHandler OnReceivedResponse;
	
	public override string ApiName { get { return "ticket/stamina_recovery_ticket.php" ; }}
	public string RequestURL {  get { return ApiName; } }
	
	public void Response (HttpTransaction transaction, WWW www) {
		StaminaRecoveryTicketReceived received = new StaminaRecoveryTicketReceived();
		// On failure the model keeps its stamina and time at 0.
		if (transaction.State == HttpTransaction.RequestResult.Success) {
			received.ConvertToModel( www.text, true);
		}
		if(this.OnReceivedResponse != null) this.OnReceivedResponse(transaction, received);
		
		www.Dispose ();
	}
	
	public void Progress (float p) {}
}
