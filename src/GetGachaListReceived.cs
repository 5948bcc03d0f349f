/*
 * Parses the gachas currently on offer into ActiveGacha entries, each with its master ID, campaign
 * target, open and close times and lottery count, and can dump them as text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;

/// <summary>
/// ガチャ情報取得API(gacha/get_gacha_list.php)の受信モデル
/// </summary>
public class GetGachaListReceived : WWWReceivedBaseModel
{
	/// <summary>
	/// Initialized at declaration, so ActiveGachaList is never null, even after a failed request.
	/// </summary>
	private List<ActiveGacha> active_gacha_list = new List<ActiveGacha>();

	public GetGachaListReceived()
	{
	}
	
	public List<ActiveGacha> ActiveGachaList { get { return this.active_gacha_list; } }
	
	/* WWWReceivedBaseModelのオーバーライド *******************/
	protected override void ConvertToModel(IDictionary body)
	{
		IList gacha_lists = (IList)GetList(body, "gacha_lists");
		if ( gacha_lists != null )
		{
			// Each element is cast to IDictionary, and a non-dictionary element throws
			// InvalidCastException. New entries append to the existing list, so a second parse
			// would add to the earlier entries.
			foreach( IDictionary dict in gacha_lists )
			{
				var activeGacha = new ActiveGacha(dict);
				this.active_gacha_list.Add(activeGacha);
			}
		}
	}
	
	public override string ToString()
	{
		var ret = new StringBuilder();
		if ( this.active_gacha_list != null )
		{
			foreach (var t in this.active_gacha_list)
			{
				// Each gacha becomes one line with its fields run together and no separators, e.g.
				// ID:5CamID:0Open:…Close:…Lot:2.
				ret.Append("ID:"+t.GachaMastersId);
				ret.Append("CamID:"+t.CampaignTargetMastersId);
				ret.Append("Open:"+t.OpenDate);
				ret.Append("Close:"+t.CloseDate);
				ret.AppendLine("Lot:"+t.LotteryCount);
			}
		}
		return ret.ToString();
	}

	public class ActiveGacha
	{
		public int id;
		int campaign_target_masters_id;
		DateTime open_datetime;
		DateTime close_datetime;
		int lottery_count;
		
		public ActiveGacha(IDictionary dict)
		{
			// GetInteger and GetDateTime resolve to the static helpers that the outer class
			// inherits from WWWReceivedBaseModel.
			this.id = GetInteger(dict, "id");
			this.campaign_target_masters_id = GetInteger(dict, "campaign_target_masters_id");
			this.open_datetime = GetDateTime(dict, "open_datetime");
			this.close_datetime = GetDateTime(dict, "close_datetime");
			this.lottery_count = GetInteger(dict, "lottery_count");
		}
		
		public int GachaMastersId { get { return this.id; } }
		public int CampaignTargetMastersId { get { return this.campaign_target_masters_id; } }
		public DateTime OpenDate { get { return this.open_datetime; } }
		public DateTime CloseDate { get { return this.close_datetime; } }
		public int LotteryCount { get { return this.lottery_count; } }
		
		// 引いた回数をインクリメントする
		public void Lot()
		{
			// Changes only this in-memory count; nothing here reports it to the server.
			this.lottery_count++;
		}
	}
}
