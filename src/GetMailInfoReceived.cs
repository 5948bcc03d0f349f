/// <summary>
/// Holds one mail's attachment details read from a response body: item type, count, monster ID,
/// ticket value and a monster list. Parsing also pushes any monsters in that list into the player's
/// inventory through PlayerManager, so building this model from a reply changes shared player
/// state.
/// </summary>
public class GetMailInfoReceived : WWWReceivedBaseModel
{
	public GetMailInfoReceived()
	{
	}

	public int ItemType
	{
		get { return this.get_type; }
	}

	public int Count
	{
		get { return this.count; }
	}

	public string MonsterID
	{
		get { return this.monster_id; }
	}

	public MonsterListMaster MonsterList
	{
		get { return monster_list; }
	}

	public int TicketValue
	{
		get { return ticket_value; }
	}

	protected override void ConvertToModel (System.Collections.IDictionary body)
	{
		this.get_type = WWWReceivedBaseModel.GetInteger(body, "get_type");
		this.count = WWWReceivedBaseModel.GetInteger(body, "count");
		this.monster_id = WWWReceivedBaseModel.GetString(body, "monster_id");
		this.ticket_value = WWWReceivedBaseModel.GetInteger(body, "ticket_value");
		
		// MonsterList stays null until ConvertToModel runs.
		monster_list = new MonsterListMaster();
		monster_list.ConvertToModel(body);

		// An empty monster list skips the inventory update entirely.
		if (0 < this.monster_list.MonsterList.Count)
		{
			PlayerManager.GetInstance().PlayerModel.UpdateInventoryMonsterList(this.monster_list, true);
		}
	}

	private int get_type;
	private int count;
	private string monster_id;
	private MonsterListMaster monster_list;
	private int ticket_value;
}
