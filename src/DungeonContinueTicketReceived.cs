/*
 * Reads nothing from the response body.
 */
using System.Collections;
using System.Collections.Generic;
using Eclair;

public class DungeonContinueTicketReceived : WWWReceivedBaseModel
{
	override protected void ConvertToModel( IDictionary body ) {
	}
}
