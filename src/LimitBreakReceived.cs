/*
 * Reads a limit break reply into the updated gold, the monster list and an InventoryModel built
 * from the detail dictionary.
 */
using System.Collections;

public class LimitBreakReceived : WWWReceivedBaseModel
{
	public LimitBreakReceived()
	{
	}

	public int Gold
	{
		get{ return this.gold; }
	}

	public MonsterListMaster MonsterList
	{
		get{ return this.monster_list; }
	}

	/// <summary>
	/// インベントリに表示する複雑なデータ群。
	/// </summary>
	public InventoryModel Detail
	{
		get{ return this.detail; }
	}

	protected override void ConvertToModel( System.Collections.IDictionary body )
	{
		// Detail is parsed before the scalars, and all three models read from this one body.
		IDictionary detailDict = WWWReceivedBaseModel.GetDictionary( body, "detail" );
		this.detail = new InventoryModel();
		this.detail.ConvertToModel( detailDict );

		this.gold = WWWReceivedBaseModel.GetInteger( body, "gold" );
		this.monster_list = new MonsterListMaster();
		this.monster_list.ConvertToModel( body );
	}

	private int gold;
	private MonsterListMaster monster_list;
	private InventoryModel detail;
}
