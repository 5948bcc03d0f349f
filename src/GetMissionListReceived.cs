/*
 * Parses the mission_lists array into MissionMaster records, gives each a display category, and
 * sorts the list so reportable missions come first. Each MissionMaster reads its fields, then
 * SetCategory derives the category from the table type and, for event-dungeon missions, from the
 * event mission masters held by PlayerManager. MissionMasterComparer then orders reportable
 * missions by master ID and the rest by table type and remaining time.
 */
using System.Collections;
using System.Collections.Generic;

public class GetMissionListReceived : WWWReceivedBaseModel
{
	public GetMissionListReceived()
	{
	}

	public List<MissionMaster> MissionList
	{
		get { return 	this.mission_lists; }
	}

	protected override void ConvertToModel (System.Collections.IDictionary body)
	{
		// Recreated on each parse; a missing array leaves an empty list, which Sort leaves as it
		// is.
		this.mission_lists = new List<MissionMaster>();
		IList missionLists = WWWReceivedBaseModel.GetList(body,"mission_lists");
		if (missionLists != null)
		{
			for (int i = 0; i < missionLists.Count; i++)
			{
				MissionMaster mission_master = new MissionMaster();
				IDictionary mission_list = missionLists[i] as IDictionary;
				mission_master.ConvertToModel (mission_list);
				this.mission_lists.Add (mission_master);
			}
		}


		// Sorting runs only after every element is parsed and categorised, because the comparer
		// reads state_type, mission_table_type, mission_masters_id and unix_time_sec_limit.
		// List.Sort is not stable, so entries the comparer calls equal may come out in any order.
		this.mission_lists.Sort( new MissionMaster.MissionMasterComparer() );
	}


	public override string ToString ()
	{
		// Before parsing the list is null, so this returns a fixed message instead of throwing.
		if (this.mission_lists == null) return "mission list is null";

		string str = string.Empty;
		foreach (MissionMaster mm in this.mission_lists)
		{
			str += mm.ToString ();
			str += "\n\n";
		}
		return str;
	}

	// フレーム間データ保持用
	private List<MissionMaster> mission_lists;

	// 受け取りフレーム間データ
	public class MissionMaster
	{
		public enum eMissionCategory
		{
			Stepup = 0,
			Event = 1,
			Target = 2,
			Daily = 3
		}

		public void ConvertToModel (IDictionary body)
		{
			this.user_mission_masters_id = WWWReceivedBaseModel.GetInteger(body, "user_mission_masters_id");
			this.mission_table_type = WWWReceivedBaseModel.GetInteger(body, "mission_table_type");
			this.mission_masters_id = WWWReceivedBaseModel.GetInteger(body, "mission_masters_id");
			this.achieve_count = WWWReceivedBaseModel.GetInteger(body, "achieve_count");
			this.unix_time_sec_limit = WWWReceivedBaseModel.GetInteger(body, "unix_time_sec_limit");
			this.state_type = WWWReceivedBaseModel.GetInteger(body, "state_type");
			this.need_value = WWWReceivedBaseModel.GetInteger(body, "need_value");
			this.stone_num = WWWReceivedBaseModel.GetInteger(body, "stone_num");
			this.gold = WWWReceivedBaseModel.GetInteger(body, "gold");
			this.mission_point = WWWReceivedBaseModel.GetInteger (body, "mission_point");
			this.monster_masters_id = WWWReceivedBaseModel.GetInteger(body, "monster_masters_id");
			this.monster_num = WWWReceivedBaseModel.GetInteger(body, "monster_num");
			
			this.ticket_masters_id = WWWReceivedBaseModel.GetInteger (body, "ticket_masters_id");
			this.ticket_value = WWWReceivedBaseModel.GetInteger (body, "ticket_value");

			// Must stay last, because SetCategory reads mission_table_type and mission_masters_id,
			// which are set above.
			SetCategory ();
		}

		/// <summary>
		/// HAPPENING and MISSION become Daily, and EVENT_MISSION becomes Stepup. EVENT_DUNGEON
		/// becomes Target only when the event mission masters hold this mission_masters_id with a
		/// MasterID of 10, and Event otherwise. Any other table type leaves category at its
		/// default, Stepup.
		/// </summary>
		private void SetCategory ()
		{
			if (this.MissionTableType == (int)EventMapConstant.RequestMissionType.HAPPENING || this.MissionTableType == (int)EventMapConstant.RequestMissionType.MISSION)
			{
				this.category = eMissionCategory.Daily;
			}
			else if (this.MissionTableType == (int)EventMapConstant.RequestMissionType.EVENT_MISSION)
			{
				this.category = eMissionCategory.Stepup;
			}
			else if (this.MissionTableType == (int)EventMapConstant.RequestMissionType.EVENT_DUNGEON)
			{
				// マスター情報から
				SerializableDictionary<int, MissionTypeMaster> dict = PlayerManager.GetInstance().OtherMasters.EventMissionMasters;
				// With no master dictionary loaded, an event-dungeon mission falls back to Event.
				if (dict != null)
				{
					// イベントミッションであり目標イベントのはずなのでそのままディクショナリから取得して獲得すればいい
					if (dict.ContainsKey (this.mission_masters_id) && dict[this.mission_masters_id].MasterID == 10)
					{
						this.category = eMissionCategory.Target;
					}
					else
					{
						this.category = eMissionCategory.Event;
					}
				}
				else
				{
					this.category = eMissionCategory.Event;
				}
				
			}

		}
		
		/// <summary>
		/// Ordering used by the list sort; a negative result puts a before b.
		/// </summary>
		public class MissionMasterComparer : IComparer<MissionMaster>
		{
			public int Compare (MissionMaster a, MissionMaster b)
			{
				// 報告できる物が先頭
				if (a.IsReport && !b.IsReport)
				{
					return -1;
				}
				if (!a.IsReport && b.IsReport)
				{
					return 1;
				}
				// When both are reportable they are ordered by mission_masters_id, and equal IDs
				// fall through to the table-type rules below.
				if (a.IsReport && b.IsReport)
				{
					if (a.mission_masters_id < b.mission_masters_id)	return -1;
					if (a.mission_masters_id > b.mission_masters_id)	return 1;
				}

				// 報告できない物は残り時間で昇順ソートする
				if (a.mission_table_type == (int)EventMapConstant.RequestMissionType.MISSION)
				{
					// Past the report checks the order is EVENT_DUNGEON, then MISSION, then
					// HAPPENING, and within MISSION or within HAPPENING the earlier
					// unix_time_sec_limit comes first. Example: two MISSION entries with limits
					// 300 and 500 compare as -1, so 300 sorts first.
					switch (b.mission_table_type)
					{
					case (int)EventMapConstant.RequestMissionType.MISSION:
						{
							if (a.unix_time_sec_limit < b.unix_time_sec_limit)	return -1;
							if (a.unix_time_sec_limit > b.unix_time_sec_limit)	return 1;
						}
						// Equal limits break out of the switch and end at return 0.
						break;
					case (int)EventMapConstant.RequestMissionType.HAPPENING:
						{
							return -1;
						}
					case (int)EventMapConstant.RequestMissionType.EVENT_DUNGEON:
						{
							return 1;
						}
					}
				}
				else if (a.mission_table_type == (int)EventMapConstant.RequestMissionType.HAPPENING)
				{
					switch (b.mission_table_type)
					{
					case (int)EventMapConstant.RequestMissionType.MISSION:
						{
							return 1;
						}
					case (int)EventMapConstant.RequestMissionType.HAPPENING:
						{
							if (a.unix_time_sec_limit < b.unix_time_sec_limit)	return -1;
							if (a.unix_time_sec_limit > b.unix_time_sec_limit)	return 1;
						}
						break;
					case (int)EventMapConstant.RequestMissionType.EVENT_DUNGEON:
						{
							return 1;
						}
					}
				}
				else if (a.mission_table_type == (int)EventMapConstant.RequestMissionType.EVENT_DUNGEON)
				{
					// An event-dungeon entry goes ahead of MISSION and HAPPENING, and is ordered
					// by mission_masters_id against another event dungeon.
					switch (b.mission_table_type)
					{
					case (int)EventMapConstant.RequestMissionType.MISSION:
					case (int)EventMapConstant.RequestMissionType.HAPPENING:
						return -1;
					case (int)EventMapConstant.RequestMissionType.EVENT_DUNGEON:
						{
							if (a.mission_masters_id < b.mission_masters_id)	return -1;
							if (a.mission_masters_id > b.mission_masters_id)	return 1;
						}
						break;
					}
				}
				else if (a.mission_table_type == (int)EventMapConstant.RequestMissionType.EVENT_MISSION)
				{
						// An EVENT_MISSION entry compares by mission_masters_id whatever b's table
						// type is.
						if (a.mission_masters_id < b.mission_masters_id)	return -1;
						if (a.mission_masters_id > b.mission_masters_id)	return 1;
				}
				// Pairs not covered above, and pairs with equal keys, count as equal.
				return 0;
			}
		}

		

		public int UserMissionMastersID
		{
			get { return this.user_mission_masters_id; }
		}

		public int MissionTableType
		{
			get { return this.mission_table_type; }
		}

		public int MissionMastersID
		{
			get { return this.mission_masters_id; }
		}

		public int AchieveCount
		{
			get { return this.achieve_count; }
		}

		public int UnixTimeLimit
		{
			get { return this.unix_time_sec_limit; }
		}

		public int State
		{
			get { return this.state_type; }
		}

		public bool IsReport
		{
			// The Achieve state marks a mission whose reward can be reported; this drives the
			// comparer's first rule.
			get { return this.state_type == (int)EventMapConstant.QuestMissionState.Achieve; }
		}

		public bool IsCleared
		{
			get { return this.state_type == (int)EventMapConstant.QuestMissionState.Cleared; }
		}

		/// <summary>
		/// Parsing never sets IsNew, so it stays false until a caller assigns it.
		/// </summary>
		public bool IsNew
		{
			get;
			set;
		}

		public int NeedValue
		{
			get { return this.need_value; }
		}

		public int Gold
		{
			get { return this.gold; }
		}

		public int StoneNum
		{
			get { return this.stone_num; }
		}

		public int MissionPoint
		{
			get { return this.mission_point; }
		}

		public int MonsterID
		{
			get { return this.monster_masters_id; }
		}

		public int MonsterNum
		{
			get { return this.monster_num; }
		}

		public int TicketMastersId
		{
			get { return ticket_masters_id; }
		}

		public int TicketValue
		{
			get { return ticket_value; }
		}

		public eMissionCategory Category
		{
			get { return this.category; }
		}

		public override string ToString ()
		{
			return "ID:" + this.user_mission_masters_id + " State:" + this.state_type + "\nType:" + this.mission_table_type + "__MastersID:" + this.mission_masters_id + "\nCount:" + this.achieve_count + " Limit:" + this.unix_time_sec_limit;
		}

		private int user_mission_masters_id;
		private int mission_table_type;
		private int mission_masters_id;
		private int achieve_count;
		private int unix_time_sec_limit;
		private int state_type;
		private int need_value;
		private int gold;
		private int stone_num;
		private int mission_point;
		private int monster_masters_id;
		/// <summary>
		/// The default of 1 holds only until ConvertToModel overwrites it from monster_num.
		/// </summary>
		private int monster_num = 1;
		private int ticket_masters_id;
		private int ticket_value;
		/// <summary>
		/// Holds Stepup, the zero enum value, when SetCategory matches no table type.
		/// </summary>
		private eMissionCategory category;
	}
}
