/// <summary>
/// Reads a mission reward reply: the user's stone, gold and mission point values, the granted
/// amounts, a granted monster's ID, experience, skill level, plus value and count, a granted
/// ticket, the mission segment state and the resulting monster list. Properties without the Get
/// prefix return the user_ fields, and Get-prefixed ones return the get_ fields unchanged.
/// MonsterListMaster parses the same body after the scalar fields.
/// </summary>
public class GetMissionRewardReceived : WWWReceivedBaseModel
{
	public GetMissionRewardReceived()
	{
	}

	public int StoneNum
	{
		get { return this.user_stone_num; }
	}

	public int Gold
	{
		get { return this.user_gold; }
	}

	public int MissionPoint
	{
		get { return this.user_mission_point; }
	}

	public int GetStoneNum
	{
		get { return this.get_stone_num; }
	}

	public int GetGoldNum
	{
		get { return this.get_gold; }
	}

	public int GetMissionPoint
	{
		get { return this.get_mission_point; }
	}

	public int GetMonsterID
	{
		get { return this.get_monster_masters_id; }
	}

	public int GetMonsterExp
	{
		get { return this.get_exp; }
	}

	public int GetMonsterSkillRank
	{
		get { return this.get_skill_lv; }
	}

	public int GetMonsterPlus
	{
		get { return this.get_plus; }
	}

	public int GetMonsterNum
	{
		get { return this.get_monster_num; }
	}
	

	public int GetTicketMastersId
	{
		get { return get_ticket_masters_id; }
	}
	
	public int GetTicketValue
	{
		get { return get_ticket_value; }
	}

	/// <summary>
	/// Null until ConvertToModel runs.
	/// </summary>
	public MonsterListMaster MonsterList
	{
		get { return this.monster_list; }
	}

	public int SegmentId
	{
		get { return this.mission_segment_id; }
	}

	public bool IsSegmentUp
	{
		// Only an is_update_mission_segment value of exactly 1 counts as true; 0, 2 or any other
		// number reads as false.
		get { return this.is_update_mission_segment == 1; }
	}

	/// <summary>
	/// Every scalar is read straight from body, then MonsterListMaster parses that same dictionary
	/// for its own keys, so the monster list and the scalars come from one reply.
	/// </summary>
	protected override void ConvertToModel (System.Collections.IDictionary body)
	{
		this.user_stone_num = WWWReceivedBaseModel.GetInteger(body, "user_stone_num");
		this.user_gold = WWWReceivedBaseModel.GetInteger(body, "user_gold");
		this.user_mission_point = WWWReceivedBaseModel.GetInteger(body, "user_mission_point");
		this.get_stone_num = WWWReceivedBaseModel.GetInteger(body, "get_stone_num");
		this.get_gold = WWWReceivedBaseModel.GetInteger(body, "get_gold");
		this.get_mission_point = WWWReceivedBaseModel.GetInteger(body, "get_mission_point");
		this.get_monster_masters_id = WWWReceivedBaseModel.GetInteger(body, "get_monster_masters_id");
		this.get_exp = WWWReceivedBaseModel.GetInteger(body, "get_exp");			
		this.get_skill_lv = WWWReceivedBaseModel.GetInteger(body, "get_skill_lv");			
		this.get_plus = WWWReceivedBaseModel.GetInteger(body, "get_plus");			
		this.get_monster_num = WWWReceivedBaseModel.GetInteger(body, "get_monster_num");			
		this.get_ticket_masters_id = WWWReceivedBaseModel.GetInteger (body, "get_ticket_masters_id");			
		this.get_ticket_value = WWWReceivedBaseModel.GetInteger (body, "get_ticket_value");			
		this.mission_segment_id = WWWReceivedBaseModel.GetInteger (body, "mission_segment_id");
		// Kept as the raw integer; IsSegmentUp interprets it.
		this.is_update_mission_segment = WWWReceivedBaseModel.GetInteger (body, "is_update_mission_segment");

		this.monster_list = new MonsterListMaster();
		this.monster_list.ConvertToModel(body);
	}

	/// <summary>
	/// Debug text with the user values, the added amounts, monster ID and experience only; the
	/// skill, plus, count, ticket and segment fields are left out.
	/// </summary>
	public override string ToString ()
	{
		return	"   Stone:" + this.user_stone_num + " - Gold:" + this.user_gold + " - MP" + this.user_mission_point +
				"\nAddStone:" + this.get_stone_num + " - Gold:" + this.get_gold + " - MP" + this.get_mission_point + 
				"\nMonsterID:" + this.get_monster_masters_id + " Exp" + this.get_exp;
	}

	private int user_stone_num;
	private int user_gold;
	private int user_mission_point;
	private int get_stone_num;
	private int get_gold;
	private int get_mission_point;
	private int get_monster_masters_id;
	private int get_exp;
	private int get_skill_lv;
	private int get_plus;
	private int get_monster_num;
	private int get_ticket_masters_id;
	private int get_ticket_value;
	private MonsterListMaster monster_list;
	private int mission_segment_id;
	private int is_update_mission_segment;
}
