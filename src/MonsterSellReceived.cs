/*
 * Sale result: "user_gold" is exposed as Gold, "get_gold" as GetGold, and a MonsterListMaster is
 * read from the same body.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class MonsterSellReceived : WWWReceivedBaseModel
{
	private int user_gold;
	private int get_gold;
	private MonsterListMaster monster_list;

	public int Gold { get { return user_gold; } }

	public int GetGold { get { return get_gold; } }

	public MonsterListMaster MonsterList { get { return monster_list; } }

	protected override void  ConvertToModel(IDictionary body)
	{
		user_gold = GetInteger(body, "user_gold");
		get_gold = GetInteger(body, "get_gold");

		monster_list = new MonsterListMaster();
		monster_list.ConvertToModel(body);
	}
}
