/*
 * Holds the game's miscellaneous master tables, such as events, guerrilla time tables, missions,
 * mail, banners, tips, dungeon limits, login bonuses and store campaigns. It also answers
 * time-based questions about them. Initialize fills the tables from a MasterParser and keeps any
 * table the parser leaves null. The query methods read the current player from the PlayerManager
 * singleton: game time, server time, group, rank and account creation time. The two guerrilla
 * queries read the tables of PlayerManager's OtherMasters instance. The campaign queries use this
 * instance's own campaign tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Eclair;

public class AllOtherMasters
{
	public const string Name = "om.bin";

	private SerializableDictionary<int, PlayerRankMaster> playerRankCalcMasters;
	private SerializableDictionary<int, EventMaster> specialEventMasters;
	private SerializableDictionary<int, EventMaster> guerrillaEventMasters;
	private SerializableDictionary<int, GuerrillaTimeTable> guerrillaTimeTableMasters;
	private SerializableDictionary<int, EventMaster> weeklyEventMasters;
	private SerializableDictionary<int, GachaEventMaster> gachaEventMasters;
	/// <summary>
	/// MissionTypeMasters holds MissionMaster entries, while the daily, rankup, event and grade
	/// tables below hold MissionTypeMaster entries.
	/// </summary>
	private SerializableDictionary<int, MissionMaster> mission_type_masters;
	private SerializableDictionary<int, MailMaster> mail_message_masters;
	private SerializableDictionary<int, MissionTypeMaster> daily_mission_masters;
	private SerializableDictionary<int, MissionTypeMaster> rankup_mission_masters;
	private SerializableDictionary<int, MissionTypeMaster> event_mission_masters;
	private SerializableDictionary<int, MissionTypeMaster> grade_certification_mission_masters;
	private List<BannerTransitionMaster> banner_transition_masters;
	private CommonDefineMaster client_constant_masters;
	private List<GameTipsMaster> tips_masters;
	private List<LimitDescriptionMaster> limit_description_masters;
	private List<DungeonLimitMaster> dungeon_area_type_limit_masters;
	private List<DungeonLimitMaster> special_area_type_limit_masters;
	private List<DungeonLimitMaster> guerrilla_area_type_limit_masters;
	private List<DungeonLimitMaster> ticket_area_type_limit_masters;
	private List<DungeonLimitMaster> grade_area_type_limit_masters;
	private List<DungeonLimitMaster> weekly_area_type_limit_masters;
	private SerializableDictionary<int, MissionSegmentMaster> mission_segment_masters;
	private SerializableDictionary<int, LoginBonusMaster> login_bonus_masters;
	/// <summary>
	/// These three tables are plain Dictionary types. Their properties have getters only, so
	/// Initialize is the only place that sets them.
	/// </summary>
	private Dictionary<int, ItemPackMaster> item_pack_masters;
	private Dictionary<int, StoreCampaignMaster> store_campaign_masters;
	private Dictionary<int, CampaignTargetMaster> campaign_target_masters;

    public SerializableDictionary<int, PlayerRankMaster> PlayerRankCalcMasters
    {
        get { return this.playerRankCalcMasters; }
        private set { this.playerRankCalcMasters = value; }
    }

	public SerializableDictionary<int, EventMaster> SpecialEventMasters
	{
		get { return this.specialEventMasters; }
		private set { this.specialEventMasters = value; }
	}

	public SerializableDictionary<int, EventMaster> GuerrillaEventMasters
	{
		get { return this.guerrillaEventMasters; }
		private set { this.guerrillaEventMasters = value; }
	}

	public SerializableDictionary<int, GuerrillaTimeTable> GuerrillaTimeTableMasters
	{
		get { return this.guerrillaTimeTableMasters; }
		private set { this.guerrillaTimeTableMasters = value; }
	}

	public SerializableDictionary<int, EventMaster> WeeklyEventMasters
	{
		get { return this.weeklyEventMasters; }
		private set { this.weeklyEventMasters = value; }
	}

	public SerializableDictionary<int, GachaEventMaster> GachaEventMasters
	{
		get { return this.gachaEventMasters; }
		private set { this.gachaEventMasters = value; }
	}

	public SerializableDictionary<int, MissionMaster> MissionTypeMasters
	{
		get { return this.mission_type_masters; }
		private set { this.mission_type_masters = value; }
	}

	public SerializableDictionary<int, MailMaster> MailMessageMasters
	{
		get { return this.mail_message_masters; }
		private set { this.mail_message_masters = value; }
	}

	public SerializableDictionary<int, MissionTypeMaster> DailyMissionMasters
	{
		get { return this.daily_mission_masters; }
		private set { this.daily_mission_masters = value; }
	}

	public SerializableDictionary<int, MissionTypeMaster> RankupMissionMasters
	{
		get { return this.rankup_mission_masters; }
		private set { this.rankup_mission_masters = value; }
	}

	public SerializableDictionary<int, MissionTypeMaster> EventMissionMasters
	{
		get { return this.event_mission_masters; }
		private set { this.event_mission_masters = value; }
	}

	/// <summary>
	/// This property has no setter at all. The field is assigned only in Initialize.
	/// </summary>
	public SerializableDictionary<int, MissionTypeMaster> GradeCertificationMissionMasters
	{
		get { return this.grade_certification_mission_masters; }
	}

	public List<BannerTransitionMaster> BannerTransitionMasters
	{
		get { return this.banner_transition_masters; }
		private set { this.banner_transition_masters = value; }
	}

	public CommonDefineMaster ClientConstantMasters
	{
		// The getter creates and stores an empty CommonDefineMaster when the field is null, so it
		// never returns null. Most other getters here can return null until Initialize supplies
		// the table.
		get { return (client_constant_masters != null) ? client_constant_masters : client_constant_masters = new CommonDefineMaster(); }
		set { this.client_constant_masters = value; }
	}

	public List<GameTipsMaster> TipsMasters
	{
		// The getter lazily creates an empty list in the same way, so callers can enumerate tips
		// before any table is loaded.
		get { return (this.tips_masters != null) ? this.tips_masters : this.tips_masters = new List<GameTipsMaster>(); }
		private set { this.tips_masters = value; }
	}

	public List<LimitDescriptionMaster> LimitDescriptionMasters
	{
		get { return this.limit_description_masters; }
		private set { this.limit_description_masters = value; }
	}

	public List<DungeonLimitMaster> NormalDungeonLimitMasters
	{
		get { return this.dungeon_area_type_limit_masters; }
		private set { this.dungeon_area_type_limit_masters = value; }
	}

	public List<DungeonLimitMaster> SpecialDungeonLimitMasters
	{
		get { return this.special_area_type_limit_masters; }
		private set { this.special_area_type_limit_masters = value; }
	}

	public List<DungeonLimitMaster> GuerrillaDungeonLimitMasters
	{
		get { return this.guerrilla_area_type_limit_masters; }
		private set { this.guerrilla_area_type_limit_masters = value; }
	}

	public List<DungeonLimitMaster> TicketDungeonLimitMasters
	{
		get { return this.ticket_area_type_limit_masters; }
		private set { this.ticket_area_type_limit_masters = value; }
	}

	public List<DungeonLimitMaster> GradeCertificationDungeonLimitMasters
	{
		get { return this.grade_area_type_limit_masters; }
		private set { this.grade_area_type_limit_masters = value; }
	}

	public List<DungeonLimitMaster> WeeklyDungeonLimitMasters
	{
		get { return this.weekly_area_type_limit_masters; }
		private set { this.weekly_area_type_limit_masters = value; }
	}

	public SerializableDictionary<int, MissionSegmentMaster> MissionSegmentMasters
	{
		get { return this.mission_segment_masters; }
		private set { this.mission_segment_masters = value; }
	}

	public SerializableDictionary<int, LoginBonusMaster> LoginBonusMasters
	{
		get { return this.login_bonus_masters; }
		private set { this.login_bonus_masters = value; }
	}

	public Dictionary<int, ItemPackMaster> ItemPackMasters
	{
		get { return this.item_pack_masters; }
	}

	public Dictionary<int, StoreCampaignMaster> StoreCampaignMasters
	{
		get { return this.store_campaign_masters; }
	}

	public Dictionary<int, CampaignTargetMaster> CampaignTargetMasters
	{
		get { return this.campaign_target_masters; }
	}

	/// <summary>
	/// Each table is replaced only when the parser's table is non-null; otherwise the current table
	/// stays. For example, a parser whose GachaEventMasters is null leaves the previous gacha table
	/// in place. Whole tables are swapped, so entries from separate calls are never merged.
	/// </summary>
	public void Initialize( MasterParser master )
	{
		this.playerRankCalcMasters = master.PlayerRankCalcMasters ?? this.playerRankCalcMasters;
		this.specialEventMasters = master.SpecialEventMasters ?? this.specialEventMasters;
		this.guerrillaEventMasters = master.GuerrillaEventMasters ?? this.guerrillaEventMasters;
		// The parser's member names differ from the fields here. This line and the two ticket and
		// grade limit lines below map GuerrillaGroupTimeTableMasters, TicketAreaTypeLimitMasters
		// and GradeCertificationLimitMasters onto their fields.
		this.guerrillaTimeTableMasters = master.GuerrillaGroupTimeTableMasters ?? this.guerrillaTimeTableMasters;
		this.gachaEventMasters = master.GachaEventMasters ?? this.gachaEventMasters;
		this.mission_type_masters = master.MissionTypeMasters ?? this.mission_type_masters;
		this.mail_message_masters = master.MailMessageMasters ?? this.mail_message_masters;
		this.weeklyEventMasters = master.WeeklyEventMasters ?? this.weeklyEventMasters;
		this.daily_mission_masters = master.DailyMissionMasters ?? this.daily_mission_masters;
		this.rankup_mission_masters = master.RankupMissionMasters ?? this.rankup_mission_masters;
		this.event_mission_masters = master.EventMissionMasters ?? this.event_mission_masters;
		this.banner_transition_masters = master.BannerTransitionMasters ?? this.banner_transition_masters;
		this.client_constant_masters = master.ClientConstantMasters ?? this.client_constant_masters;
		this.grade_certification_mission_masters = master.GradeCertificationMissionMasters ?? this.grade_certification_mission_masters;
		this.tips_masters = master.TipsMasters ?? this.tips_masters;
		this.limit_description_masters = master.LimitDescriptionMasters ?? this.limit_description_masters;
		this.dungeon_area_type_limit_masters = master.NormalDungeonLimitMasters ?? this.dungeon_area_type_limit_masters;
		this.special_area_type_limit_masters = master.SpecialDungeonLimitMasters ?? this.special_area_type_limit_masters;
		this.guerrilla_area_type_limit_masters = master.GuerrillaDungeonLimitMasters ?? this.guerrilla_area_type_limit_masters;
		this.weekly_area_type_limit_masters = master.WeeklyDungeonLimitMasters ?? this.weekly_area_type_limit_masters;
		this.ticket_area_type_limit_masters = master.TicketAreaTypeLimitMasters ?? this.ticket_area_type_limit_masters;
		this.grade_area_type_limit_masters = master.GradeCertificationLimitMasters ?? this.grade_area_type_limit_masters;
		this.mission_segment_masters = master.MissionSegmentMasters ?? this.mission_segment_masters;
		this.login_bonus_masters = master.LoginBonusMasters ?? this.login_bonus_masters;
		this.item_pack_masters = master.ItemPackMasters ?? this.item_pack_masters;
		this.store_campaign_masters = master.StoreCampaignMasters ?? this.store_campaign_masters;
		this.campaign_target_masters = master.CampaignTargetMasters ?? this.campaign_target_masters;
    }

	/// <summary>
	/// Returns the events whose AreaID matches areaId for the given dungeon type. Special and
	/// Weekly events are filtered by area only, with no time check. Guerrilla events are returned
	/// only when today's time table exists and the player's group window is open. Every other type
	/// returns null.
	/// </summary>
	public EventMaster[] GetEventMaster( eDungeonTypeMaster type, int areaId )
	{
        // The tables are read from the PlayerManager's instance, not from this object.
        AllOtherMasters om = AbstractManager<PlayerManager>.GetInstance().OtherMasters;
		switch( type )
		{
		case eDungeonTypeMaster.Special:
			// Where plus ToArray yields an empty array, not null, when no event matches the area.
			return om.SpecialEventMasters.Values.Where( (a) => { return a.AreaID == areaId; } ).ToArray();
		case eDungeonTypeMaster.Weekly:
			return om.WeeklyEventMasters.Values.Where( (a) => { return a.AreaID == areaId; } ).ToArray();
		case eDungeonTypeMaster.Guerrilla:
			// An empty match list still goes through the time check, so an open window can return
			// an empty array.
			EventMaster[] guerrillaEvent = om.GuerrillaEventMasters.Values.Where( (a) => { return a.AreaID == areaId; } ).ToArray();
			if( guerrillaEvent != null )
			{
				// The game time is converted from Unix time and compared against the time table's
				// DateTime values.
				DateTime now = UnixTime.UnixTimeToDateTime(AbstractManager<PlayerManager>.GetInstance().PlayerModel.GameTimeFromUnixTime);
				// 有効になっている日をチェック
				GuerrillaTimeTable[] table = om.GuerrillaTimeTableMasters.Values.Where( (a) => { return a.Date.Year == now.Year && a.Date.Month == now.Month && a.Date.Day == now.Day; } ).ToArray();
				// Table rows are matched on year, month and day only. When several rows match, the
				// first in the dictionary's enumeration order is used.
				if( table != null && 0 < table.Length )
				{
					// 開催されているグループかチェック
					GuerrillaTimeTable guerrillaTime = table[ 0 ];
					// The player's own group decides which open and close pair applies. A group
					// outside A through F matches no case and reaches the null return.
					int groupId = AbstractManager<PlayerManager>.GetInstance().PlayerModel.GroupID;
					switch( groupId )
					{
					case ( int )eGROUP_ID.A:
						// Both bounds are strict. With an open time of 12:00 and a close time of
						// 13:00, a now of 12:00:00 or 13:00:00 fails, while 12:30 passes.
						if( guerrillaTime.GroupAOpen < now && now < guerrillaTime.GroupAClose )
						{
							return guerrillaEvent;
						}
						break;

					case ( int )eGROUP_ID.B:
						if( guerrillaTime.GroupBOpen < now && now < guerrillaTime.GroupBClose )
						{
							return guerrillaEvent;
						}
						break;

					case ( int )eGROUP_ID.C:
						if( guerrillaTime.GroupCOpen < now && now < guerrillaTime.GroupCClose )
						{
							return guerrillaEvent;
						}
						break;

					case ( int )eGROUP_ID.D:
						if( guerrillaTime.GroupDOpen < now && now < guerrillaTime.GroupDClose )
						{
							return guerrillaEvent;
						}
						break;

					case ( int )eGROUP_ID.E:
						if( guerrillaTime.GroupEOpen < now && now < guerrillaTime.GroupEClose )
						{
							return guerrillaEvent;
						}
						break;

					case ( int )eGROUP_ID.F:
						if( guerrillaTime.GroupFOpen < now && now < guerrillaTime.GroupFClose )
						{
							return guerrillaEvent;
						}
						break;
					}
				}
			}
			// This is reached when there is no row for today, when the group's window is closed,
			// or when the group is unknown.
			return null;
		default:
			return null;
		}
	}

	/// <summary>
	/// Applies the same date-row and group-window test as the guerrilla branch of GetEventMaster,
	/// but for a caller-supplied groupId and without any area filter. It returns true only while
	/// that group's window is open.
	/// </summary>
	public bool IsInvokeGuerrillaDungeon( int groupId )
	{
		AllOtherMasters om = AbstractManager<PlayerManager>.GetInstance().OtherMasters;
		EventMaster[] guerrillaEvent = om.GuerrillaEventMasters.Values.ToArray();
		// Game time is used here, the same as in GetEventMaster, not the server time used by the
		// campaign checks.
		DateTime now = UnixTime.UnixTimeToDateTime(AbstractManager<PlayerManager>.GetInstance().PlayerModel.GameTimeFromUnixTime);
		// 有効になっている日をチェック
		GuerrillaTimeTable[] table = om.GuerrillaTimeTableMasters.Values.Where( (a) => { return a.Date.Year == now.Year && a.Date.Month == now.Month && a.Date.Day == now.Day; } ).ToArray();
		if( table != null && 0 < table.Length )
		{
			// 開催されているグループかチェック
			GuerrillaTimeTable guerrillaTime = table[ 0 ];
			// An unknown groupId, or a closed window at either strict bound, falls through to
			// false.
			switch( groupId )
			{
			case (int)eGROUP_ID.A:
				if( guerrillaTime.GroupAOpen < now && now < guerrillaTime.GroupAClose )
				{
					return true;
				}
				break;

			case (int)eGROUP_ID.B:
				if( guerrillaTime.GroupBOpen < now && now < guerrillaTime.GroupBClose )
				{
					return true;
				}
				break;

			case (int)eGROUP_ID.C:
				if( guerrillaTime.GroupCOpen < now && now < guerrillaTime.GroupCClose )
				{
					return true;
				}
				break;

			case (int)eGROUP_ID.D:
				if( guerrillaTime.GroupDOpen < now && now < guerrillaTime.GroupDClose )
				{
					return true;
				}
				break;

			case (int)eGROUP_ID.E:
				if( guerrillaTime.GroupEOpen < now && now < guerrillaTime.GroupEClose )
				{
					return true;
				}
				break;

			case (int)eGROUP_ID.F:
				if( guerrillaTime.GroupFOpen < now && now < guerrillaTime.GroupFClose )
				{
					return true;
				}
				break;
			}
		}
		return false;

	}

	/// <summary>
	/// An id of 0 is accepted without any lookup. An id missing from the campaign target table
	/// gives false. A known id is judged by the overload that takes a CampaignTargetMaster.
	/// </summary>
	public bool CheckCampaignEnabled( int campaignTargetMastersId )
	{
		if( campaignTargetMastersId == 0 )
		{
			return true;	// DBに登録されていなければ有効になっているものとする
		}

		if( this.campaign_target_masters.ContainsKey( campaignTargetMastersId ) )
		{
			return CheckCampaignEnabled( this.campaign_target_masters[ campaignTargetMastersId ] );
		}

		return false;
	}

	/// <summary>
	/// A target passes only if the current server time lies within OpenDatetime to CloseDatetime,
	/// inclusive at both ends, and its TargetType check also passes. A null master, or a TargetType
	/// with no case below, gives false.
	/// </summary>
	public bool CheckCampaignEnabled( CampaignTargetMaster master )
	{
		if( master == null )
		{
			return false;
		}

		// Server time is used here, while the guerrilla checks use game time.
		DateTime now = AbstractManager<PlayerManager>.GetInstance().PlayerModel.ServerTimeFromDateTime;
		DateTime userCreated = AbstractManager<PlayerManager>.GetInstance().PlayerModel.UserCreated;

		// 現在時刻で有効か
		if( master.OpenDatetime <= now && now <= master.CloseDatetime )
		{
			// 対象タイプから有効かチェック
			switch( master.TargetType )
			{
			case ( int )eTARGET_TYPE.OnlyAnnounced:
				return true;

			case ( int )eTARGET_TYPE.FirstUseUser:
				// UpperValue counts seconds after account creation. With UpperValue 86400, a user
				// is targeted for the first 24 hours after creation, and still only inside the
				// master's global window.
				DateTime upperDateTime = userCreated.AddSeconds( master.UpperValue );
				if( now < upperDateTime )
				{
					return true;
				}
				break;

			case ( int )eTARGET_TYPE.PlayerLevel:
				// The player's rank is compared against LowerValue..UpperValue, inclusive at both
				// ends.
				int playerLevel = AbstractManager<PlayerManager>.GetInstance().PlayerModel.Rank;
				if( master.LowerValue <= playerLevel && playerLevel <= master.UpperValue )
				{
					return true;
				}
				break;

			// This type is enabled only when the master's LowerValue is 2. No player data is
			// consulted.
			case ( int )eTARGET_TYPE.AgreementForDeviceInfoSending:
				if( master.LowerValue == 2 )
				{
					return true;
				}
				break;
			}
		}

		return false;
	}

	/// <summary>
	/// Returns null when the player model lists no active store campaign ids. Otherwise it keeps
	/// the store campaigns that are in period, inclusive at both ends, and whose Id is in that
	/// list. These are ordered by OpenDatetime ascending, and the first whose campaign target
	/// passes CheckCampaignEnabled is returned.
	/// </summary>
	public StoreCampaignMaster GetActiveStoreCampaign( DateTime userCreated )
	{
		List<int> activeCampaignIds = AbstractManager<PlayerManager>.GetInstance().PlayerModel.StoreCampaignIds;
		if( activeCampaignIds == null || activeCampaignIds.Count == 0 )
		{
			return null;
		}
		DateTime now = AbstractManager<PlayerManager>.GetInstance().PlayerModel.ServerTimeFromDateTime;

		// 期間内のキャンペーンがサーバー側で有効になっている
		var campaign_list = this.store_campaign_masters.Values
			.Where( a => a.OpenDatetime <= now && now <= a.CloseDatetime )
			.Where( a => activeCampaignIds.Contains( a.Id ) )
			.OrderBy( a => a.OpenDatetime );
		// Count() runs the query once here, and the foreach below runs it again.
		if( campaign_list.Count() == 0 ) { return null; }

		// 昇順でループし、有効になっているものを見つける
		foreach( var a in campaign_list )
		{
			// Among two qualifying campaigns, the one with the earlier OpenDatetime is tested
			// first. A CampaignTargetMastersId of 0 always passes, so such a campaign wins as soon
			// as it is reached.
			if( this.CheckCampaignEnabled( a.CampaignTargetMastersId ) ) { return a; }
		}

		return null;
	}

	/// <summary>
	/// FirstUseUser targets start at the account creation time, and other types start at the
	/// master's OpenDatetime. An id missing from the table, including 0 unless it is present,
	/// yields the current server time.
	/// </summary>
	public DateTime GetCampaignOpenDateTime( int campaignTargetMastersId )
	{
		if( this.campaign_target_masters.ContainsKey( campaignTargetMastersId ) )
		{
			CampaignTargetMaster master = this.campaign_target_masters[ campaignTargetMastersId ];
			if( master.TargetType == (int)eTARGET_TYPE.FirstUseUser )
			{
				return AbstractManager<PlayerManager>.GetInstance().PlayerModel.UserCreated;
			}
			else
			{
				return master.OpenDatetime;
			}
		}

		return AbstractManager<PlayerManager>.GetInstance().PlayerModel.ServerTimeFromDateTime;
	}

	/// <summary>
	/// FirstUseUser targets end at creation time plus UpperValue seconds, the same bound
	/// CheckCampaignEnabled uses. Other types end at CloseDatetime, and an unknown id yields the
	/// current server time.
	/// </summary>
	public DateTime GetCampaignCloseDateTime( int campaignTargetMastersId )
	{
		if( this.campaign_target_masters.ContainsKey( campaignTargetMastersId ) )
		{
			CampaignTargetMaster master = this.campaign_target_masters[ campaignTargetMastersId ];
			if( master.TargetType == (int)eTARGET_TYPE.FirstUseUser )
			{
				return AbstractManager<PlayerManager>.GetInstance().PlayerModel.UserCreated.AddSeconds( master.UpperValue );
			}
			else
			{
				return master.CloseDatetime;
			}
		}

		return AbstractManager<PlayerManager>.GetInstance().PlayerModel.ServerTimeFromDateTime;
	}

	/// <summary>
	/// A null campaign yields the current server time. Otherwise the campaign's target id decides
	/// the date, as in GetCampaignOpenDateTime.
	/// </summary>
	public DateTime GetStoreCampaignOpenDateTime( StoreCampaignMaster campaign )
	{
		if( campaign != null )
		{
			return this.GetCampaignOpenDateTime( campaign.CampaignTargetMastersId );
		}

		return AbstractManager<PlayerManager>.GetInstance().PlayerModel.ServerTimeFromDateTime;
	}

	/// <summary>
	/// A null campaign yields the current server time. Otherwise the close date comes from
	/// GetCampaignCloseDateTime using the campaign's target id.
	/// </summary>
	public DateTime GetStoreCampaignCloseDateTime( StoreCampaignMaster campaign )
	{
		if( campaign != null )
		{
			return this.GetCampaignCloseDateTime( campaign.CampaignTargetMastersId );
		}

		return AbstractManager<PlayerManager>.GetInstance().PlayerModel.ServerTimeFromDateTime;
	}
}
