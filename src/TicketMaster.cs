using System.Collections.Generic;
using System.Collections;
using System.Text;
using UnityEngine;

public class TicketMaster
{
	public enum eTicketType
	{
		/// <summary>
		/// None is implicitly 0; since Stamina is 1, the following members are 2 to 5 in order.
		/// </summary>
		None,
		Stamina = 1,    // スタミナ回復アイテム
		Box,            // 箱開け
		Gacha,          // ガチャチケット
		Continue,       // ダンジョンコンティニュー
		Dungeon,        // ダンジョン挑戦券
		RareGachaTicket = Gacha, // チケットガチャ (MastersId がガチャマスターのID)
	}

	public TicketMaster ( IDictionary dict )
	{
		Id = WWWReceivedBaseModel.GetInteger( dict, "id" );
		Name = WWWReceivedBaseModel.GetString( dict, "name" );
		// Kept as a raw int; cast it to eTicketType before comparing.
		TicketType = WWWReceivedBaseModel.GetInteger( dict, "ticket_type" );
		MastersId = WWWReceivedBaseModel.GetInteger( dict, "masters_id" );
		Description = WWWReceivedBaseModel.GetString( dict, "description" );
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	public TicketMaster()
	{
	}

	/// <summary>
	/// 識別ID
	/// </summary>
	public int Id { get; private set; }

	/// <summary>
	/// チケット名
	/// </summary>
	public string Name { get; private set; }

	/// <summary>
	/// チケットタイプ.
	/// </summary>
	public int TicketType { get; private set; }

	/// <summary>
	/// チケット識別ID.
	/// </summary>
	public int MastersId { get; private set; }

	/// <summary>
	/// 説明文.
	/// </summary>
	public string Description { get; private set; }
}
