/*
 * Shows a ticket icon and held count. SetTicket stores the ticket and draws the icon for its type
 * with its count; SetGachaTicket draws type 3's icon with a given count and stores nothing. Reset
 * clears only the stored ticket.
 */
using UnityEngine;

public class TicketWindowController : MonoBehaviour
{
	[SerializeField]
	private tk2dBaseSprite	ticketIcon;

	[SerializeField]
	private tk2dTextMesh	hasCount;

	private UserTicket	currentTicket = null;
	public UserTicket CurrentTicket { get { return currentTicket; } }

	static private string	GetSpriteName(int id)
	{
		// Zero-pads the id to two digits: 3 gives "hi_icon_03" and 12 gives "hi_icon_12".
		return  string.Format( "hi_icon_{0:00}", id );
	}

	public void	SetTicket( UserTicket ticket )
	{
		currentTicket = ticket;

		ticketIcon.spriteId = ticketIcon.GetSpriteIdByName( GetSpriteName(ticket.CurrentTicket.TicketType) );

		// The label is "×" followed by the count at the time of the call; later UseTicket calls
		// don't update it.
		hasCount.text = "×" + ticket.HasCount;
	}

	public void SetGachaTicket(int count)
	{
		ticketIcon.spriteId = ticketIcon.GetSpriteIdByName( GetSpriteName(3) );

		hasCount.text = "×" + count;
	}

	/// <summary>
	/// チケットを外す
	/// </summary>
	public void	Reset()
	{
		// The icon and count text are left unchanged; only CurrentTicket becomes null.
		currentTicket = null;
	}
}
