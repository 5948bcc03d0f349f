/*
 * Keeps the box_limit value from the expansion ticket response and exposes it as BoxLimit.
 */
using System.Collections;
using System.Collections.Generic;
using Eclair;

public class ExpansionBoxTicketReceived : WWWReceivedBaseModel
{
	private int box_limit;
	public int BoxLimit{ get{ return box_limit; } }
	override protected void ConvertToModel( IDictionary body ) {
		box_limit = GetInteger( body, "box_limit");
	}
}
