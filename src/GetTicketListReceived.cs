/*
 * Builds ordinary and limited ticket lists from the response and stores both in PlayerManager.
 * Both keys must be present and each entry must be a dictionary, since the loops cast every
 * element.
 */
using System.Collections;
using System.Collections.Generic;
using Eclair;

public class GetTicketListReceived : WWWReceivedBaseModel
{
	private List<UserTicket> ticketList = new List<UserTicket>();
	private List<UserLimitTicket> limitTicketList = new List<UserLimitTicket>();
	override protected void ConvertToModel( IDictionary body ) {
		IList ticketMaster = GetList( body, "ticket_lists");
		IList limitticketMaster = GetList( body, "limit_ticket_lists");
		
		// Tickets are added to the lists without clearing them first, so converting twice would
		// hold both sets.
		foreach( IDictionary ticketDict in ticketMaster) {
			UserTicket ticket = new UserTicket(ticketDict);
			this.ticketList.Add(ticket);
		}
		foreach( IDictionary limitTicketDict in limitticketMaster) {
			UserLimitTicket limitticket = new UserLimitTicket(limitTicketDict);
			this.limitTicketList.Add(limitticket);
		}
		// プレイヤーモデルに格納する処理
		AbstractManager<PlayerManager>.GetInstance().UpdateTicketList( this.ticketList,this.limitTicketList );
	}
	
	public List<UserTicket> TicketList{ get{ return this.ticketList; } }
	public List<UserLimitTicket> LimitTicketList{ get{ return this.limitTicketList; } }
}
