/*
 * Posts a dungeon continue ticket request and hands a DungeonContinueTicketReceived to
 * OnReceivedResponse once the response arrives.
 */
using UnityEngine;
using System;

/// <summary>
/// ダンジョン継続券の利用
/// </summary>
public class DungeonContinueTicketPost: WWWPostBaseModel, IWWWOperator
{
	public override string ApiName { get { return "ticket/dungeon_continue_ticket.php" ; }}
	public string RequestURL {  get { return ApiName; } }	
	
	public WWWPostBaseModel.ResponseHandler OnReceivedResponse;
			
	public void Response (HttpTransaction transaction, WWW www) {
		DungeonContinueTicketReceived received = new DungeonContinueTicketReceived();
		if (transaction.State == HttpTransaction.RequestResult.Success) {
			received.ConvertToModel( www.text, true);
		}
		// The handler is optional. The model goes to it whether or not the request succeeded, and
		// is left unfilled on failure.
		if(this.OnReceivedResponse != null) this.OnReceivedResponse(transaction, received);
		
		www.Dispose ();
	}
	
	public void Progress (float p) {}
}
