/*
 * Reads the "limit_ticket" dictionary into a UserLimitTicket and adds it to PlayerManager.
 */
using System.Collections;
using System.Collections.Generic;
using Eclair;

public class OpenTicketDungeonReceived : WWWReceivedBaseModel
{
	private UserLimitTicket limit_dungeon;
	override protected void ConvertToModel( IDictionary body ) {
		IDictionary response = GetDictionary( body, "limit_ticket");		
		limit_dungeon = new UserLimitTicket(response);
		// プレイヤーモデルに格納
		AbstractManager<PlayerManager>.GetInstance().AddLimitTicket(this.limit_dungeon);
	}
}
