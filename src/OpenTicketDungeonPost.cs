/*
 * Opens a ticket dungeon for a given ticket master id and hands the OpenTicketDungeonReceived to
 * OnReceivedResponseEvent if set.
 */
using UnityEngine;
using System;

public class OpenTicketDungeonPost: WWWPostBaseModel, IWWWOperator
{	
	public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent;
	
	public override string ApiName { get { return "ticket/open_ticket_dungeon.php" ; }}
	public string RequestURL {  get { return ApiName; } }
	
	public void SetTicketMastersId(int ticketMastersId) {
		this.AddParam("ticket_masters_id", ticketMastersId);
	}
	
	public void Response (HttpTransaction transaction, WWW www) {
		// On success the received model has already added the limited ticket to PlayerManager
		// before the handler runs.
		OpenTicketDungeonReceived received = new OpenTicketDungeonReceived();
		if (transaction.State == HttpTransaction.RequestResult.Success) {
			received.ConvertToModel( www.text, true);
		}
		if(this.OnReceivedResponseEvent != null) this.OnReceivedResponseEvent(transaction, received);
		
		www.Dispose ();
	}
	
	public void Progress (float p) {}
}
