/*
 * Parses the login reply into the player's profile, stamina, currencies, progress, monsters, team,
 * login bonus, tickets and store campaign IDs. Parsing also writes into PlayerManager: it passes
 * on the ticket lists, updates the campaign and bonus masters, applies them, and stores the
 * campaign IDs on the player model. These calls come at the end, after every local list is built,
 * so PlayerManager gets the complete lists from this reply.
 */
using System.Collections;
using System.Collections.Generic;

public class LoginReceived : WWWReceivedBaseModel
{
	public LoginReceived()
	{
	}

	public int Exp
	{
		get { return exp; }
	}

	public string Name
	{
		get { return user_name; }
	}

	public int NowStamina
	{
		get { return now_stamina; }
	}

	public int MaxStamina
	{
		get { return max_stamina; }
	}

	public int RecoveryTime
	{
		get { return recovery_time; }
	}

	public long PreviousRecoveryTime
	{
		get { return previous_recovery_time; }
	}

	public int BoxLimit
	{
		get { return box_limit; }
	}

	public int MissionPoint
	{
		get { return mission_point; }
	}

	public int FriendLimit
	{
		get { return friend_limit; }
	}

	public int Gold
	{
		get { return gold; }
	}

	public int StoneNum
	{
		get { return stone_num; }
	}

	public MonsterListMaster MonsterList
	{
		get { return monster_list; }
	}

	public MonsterTeamMaster MonsterTeam
	{
		get { return team; }
	}

	public LoginBonusModel LoginBonus
	{
		get { return loginBonus; }
	}

	public int DungeonProgress
	{
		get { return dungeon_progress; }
	}

	public int MissionProgress
	{
		get { return mission_progress; }
	}

	public int GroupID
	{
		get { return group_id; }
	}

	public int AvatorId
	{
		get { return avatar_id; }
	}

	public int TutorialId
	{
		get { return tutorial_id; }
	}

	public int LeaderMonsterPrimaryID
	{
		get { return leaderMonsterPrimaryID; }
	}

	public int FriendPoint
	{
		get { return friend_point; }
	}

	public System.DateTime UserCreated
	{
		get { return user_created; }
	}

	public List<int> StoreCampaignIds
	{
		get { return store_campaign_ids; }
	}

	protected override void ConvertToModel (System.Collections.IDictionary body)
	{
		user_name = WWWReceivedBaseModel.GetString(body, "user_name");
		exp = WWWReceivedBaseModel.GetInteger(body, "exp");
		now_stamina = WWWReceivedBaseModel.GetInteger(body, "now_stamina");
		max_stamina = WWWReceivedBaseModel.GetInteger(body, "max_stamina");
		recovery_time = WWWReceivedBaseModel.GetInteger(body, "recovery_time");
		// previous_recovery_time is the only field read as a long.
		previous_recovery_time = WWWReceivedBaseModel.GetLong(body, "previous_recovery_time");
		box_limit = WWWReceivedBaseModel.GetInteger(body, "box_limit");
		mission_point = WWWReceivedBaseModel.GetInteger(body, "mission_point");
		friend_limit = WWWReceivedBaseModel.GetInteger(body, "friend_limit");
		gold = WWWReceivedBaseModel.GetInteger(body, "gold");
		stone_num = WWWReceivedBaseModel.GetInteger(body, "stone_num");
		dungeon_progress = WWWReceivedBaseModel.GetInteger(body, "dungeon_progress");
		mission_progress = WWWReceivedBaseModel.GetInteger(body, "mission_progress");
		this.group_id = WWWReceivedBaseModel.GetInteger(body, "group_id");
		this.avatar_id = WWWReceivedBaseModel.GetInteger(body, "avatar");
		this.tutorial_id = WWWReceivedBaseModel.GetInteger(body, "tutorial_id");
		this.leaderMonsterPrimaryID = WWWReceivedBaseModel.GetInteger(body, "leader");
		this.friend_point = WWWReceivedBaseModel.GetInteger(body, "friend_point");
		this.user_created = WWWReceivedBaseModel.GetDateTime(body, "created");

		// MonsterListMaster and MonsterTeamMaster each parse their own keys from the whole body.
		this.monster_list = new MonsterListMaster();
		this.monster_list.ConvertToModel(body);

		this.team = new MonsterTeamMaster();
		this.team.ConvertToModel(body);

		// LoginBonus is always an object. It stays unparsed when login_bonus is missing or empty,
		// and only the first entry is used when several are sent.
		this.loginBonus = new LoginBonusModel();
		IList login_bonus = WWWReceivedBaseModel.GetList(body, "login_bonus");
		if (login_bonus != null && 0 < login_bonus.Count)
		{
			// A first entry that is not a dictionary becomes null here before it reaches
			// ConvertToModel.
			IDictionary bonus = login_bonus[0] as IDictionary;
			loginBonus.ConvertToModel(bonus);
		}

		// チケットリスト作成
		IDictionary ticketsDict = WWWReceivedBaseModel.GetDictionary(body, "tickets");
		// When tickets is present, both ticket_lists and limit_ticket_lists are iterated directly,
		// so the reply has to carry both as lists. When tickets is absent the lists stay empty but
		// are still sent to PlayerManager.
		if (ticketsDict != null)
		{
			IList baseTicketsList = WWWReceivedBaseModel.GetList(ticketsDict, "ticket_lists");
			IList baseLimitsTicketsList = WWWReceivedBaseModel.GetList(ticketsDict, "limit_ticket_lists");

			// foreach casts each entry to IDictionary, so an element of any other type throws
			// InvalidCastException.
			foreach (IDictionary baseTicket in baseTicketsList)
			{
				UserTicket ticket = new UserTicket(baseTicket);
				this.ticket_list.Add(ticket);
			}

			foreach (IDictionary baseTicket in baseLimitsTicketsList)
			{
				UserLimitTicket ticket = new UserLimitTicket(baseTicket);
				this.limit_ticket_lists.Add(ticket);
			}
		}

		IList storeCampaignIdsList = WWWReceivedBaseModel.GetList( body, "store_campaign_ids" );
		if( null != storeCampaignIdsList )
		{
			foreach( object id in storeCampaignIdsList )
			{
				// Each ID is parsed from its ToString text, so numbers and numeric strings both
				// work; anything else makes int.Parse throw.
				this.store_campaign_ids.Add( int.Parse( id.ToString() ) );
			}
		}


		// 現在持ってるチケット情報を更新
		PlayerManager.GetInstance().UpdateTicketList(this.ticket_list, this.limit_ticket_lists);


		//マスターデータの更新
		PlayerManager.GetInstance().UpdateCampaignMasters(body);
		PlayerManager.GetInstance().UpdateBonusMasters(body);
		// Runs after both master updates from this body, so it applies the values just stored.
		PlayerManager.GetInstance().ApplyBonusMasters();		// キャンペーンやアイテムを適応させる
		PlayerManager.GetInstance().PlayerModel.UpdateStoreCampaignIds( store_campaign_ids );
	}

	protected int exp;
	private string user_name;
	protected int now_stamina;
	protected int max_stamina;
	protected int recovery_time;
	protected long previous_recovery_time;
	protected int box_limit;
	protected int mission_point;
	protected int friend_limit;
	protected int gold;
	protected int stone_num;
	protected MonsterListMaster monster_list;
	protected MonsterTeamMaster team;
	private LoginBonusModel loginBonus;
	private int dungeon_progress;
	private int mission_progress;
	private int group_id;
	private int avatar_id;
	private int tutorial_id;
	private int leaderMonsterPrimaryID;
	private int friend_point;
	private System.DateTime user_created;
	/// <summary>
	/// This list and the two ticket lists start empty on each instance, so StoreCampaignIds is
	/// never null.
	/// </summary>
	private List<int> store_campaign_ids = new List<int>();

	private List<UserTicket> ticket_list = new List<UserTicket>();
	private List<UserLimitTicket> limit_ticket_lists = new List<UserLimitTicket>();
}
