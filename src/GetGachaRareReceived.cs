/*
 * Reads a rare-gacha draw result into the drawn monster master IDs, the updated monster list and
 * the gacha bonus, all taken from one response body.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// レアガチャ情報取得API(gacha/get_gacha_rare.php)の受信モデル
/// </summary>
public class GetGachaRareReceived : WWWReceivedBaseModel
{
	private List<int> get_monster_list;
	private MonsterListMaster monster_list;
	/// <summary>
	/// Created up front, so Bonus is never null, even when parsing stops early.
	/// </summary>
	private GachaBonus gachaBonus = new GachaBonus();
	
	public GetGachaRareReceived()
	{
	}
	
	public List<int> GetMonsterList { get { return this.get_monster_list; } }
	public MonsterListMaster MonsterList { get { return this.monster_list; } }
	public GachaBonus Bonus { get { return this.gachaBonus; } }
	
	/* WWWReceivedBaseModelのオーバーライド *******************/
	protected override void ConvertToModel(IDictionary body)
	{
		// Empty rather than null when get_monster_list is missing; that early return leaves
		// MonsterList null and Bonus unparsed.
		this.get_monster_list = new List<int>();
		
		IList monsterBody = (IList)GetList(body, "get_monster_list");
		if (monsterBody == null) return;

		// Each element is cast to IDictionary, so a non-dictionary entry throws
		// InvalidCastException.
		foreach( IDictionary t in monsterBody )
		{
			var monsterMastersId = GetInteger(t, "monster_masters_id");
			this.get_monster_list.Add(monsterMastersId);
		}
		
		this.monster_list = new MonsterListMaster();
		this.monster_list.ConvertToModel(body);

		this.gachaBonus.ConvertToModel(body);
	}
	
	public override string ToString()
	{
		if (this.monster_list != null)
		{
			string ret = "RareGachaList\n";
			return ret;
		}
		
		return base.ToString();
	}
}
