using System.Collections;

/// <summary>
/// チケット.
/// </summary>
public class UserTicket
{
	public UserTicket( IDictionary dict )
	{
		TicketMastersId = WWWReceivedBaseModel.GetInteger( dict, "ticket_masters_id" );
		HasCount = WWWReceivedBaseModel.GetInteger( dict, "current_number" );
	}

	/// <summary>
	/// Builds a ticket locally without a server dictionary.
	/// </summary>
	public UserTicket( int ticketMastersId, int value )
	{
		TicketMastersId = ticketMastersId;
		HasCount = value;
	}

	/// <summary>
	/// チケットIDを取得.
	/// </summary>
	/// <value>The ticket identifier.</value>
	public int TicketMastersId { get; private set; }

	/// <summary>
	/// 現在の所有数を取得.
	/// </summary>
	/// <value>The current amount of the has.</value>
	public int HasCount { get; private set; }

	/// <summary>
	/// チケット使用.
	/// </summary>
	/// <param name="useCount">Use count.</param>
	public void UseTicket( int useCount )
	{
		// No lower bound is applied, so HasCount goes below zero when useCount exceeds it.
		HasCount -= useCount;
	}

	public TicketMaster CurrentTicket
	{
		get
		{
			if( null == currentTicket ){
				// Cached after the first lookup, so later changes to TicketMastersId are not
				// reflected.
				currentTicket = AbstractManager< PlayerManager >.GetInstance().GetTicket( TicketMastersId );
			}
			return currentTicket;
		}
	}

	private TicketMaster currentTicket;
}
