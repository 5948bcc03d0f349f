/*
 * Reads a normal-gacha draw result: the drawn monster master IDs, the resulting monster list and
 * any gacha bonus, all from one response body.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ノーマルガチャ情報取得API(gacha/get_gacha_normal.php)の受信モデル
/// </summary>
public class GetGachaNormalReceived : WWWReceivedBaseModel
{
	private List<int> get_monster_list;
	private MonsterListMaster monster_list;
	/// <summary>
	/// Created up front, so Bonus is never null, even when parsing stops early.
	/// </summary>
	private GachaBonus gachaBonus = new GachaBonus();
	
	public GetGachaNormalReceived()
	{
	}
	
	public List<int> GetMonsterList { get { return this.get_monster_list; } }
	public MonsterListMaster MonsterList { get { return this.monster_list; } }
	public GachaBonus Bonus { get { return this.gachaBonus; } }
	
	/* WWWReceivedBaseModelのオーバーライド *******************/
	protected override void ConvertToModel(IDictionary body)
	{
		// Created before the key check, so GetMonsterList is empty rather than null when
		// get_monster_list is missing; that early return also leaves MonsterList null and Bonus
		// unparsed.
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
		
		var boxRs = new List<int>();
		for( int i=0; i<monsterBody.Count; i++)
		{
			IDictionary dict = monsterBody[i] as IDictionary;
			if (dict == null) continue;
			
			var boxId = GetInteger(dict, "box_id");
			boxRs.Add(boxId);
		}
		
		this.monster_list = new MonsterListMaster();
		this.monster_list.ConvertToModel(body);

		this.gachaBonus.ConvertToModel(body);
	}
	
	public override string ToString()
	{
		if (this.monster_list != null)
		{
			string ret = "NormalGachaList\n";
			return ret;
		}
		
		return base.ToString();
	}
}
