/*
 * Evolution result holding gold and a MonsterListMaster built from the same body; the list is
 * parsed before the gold.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MonsterEvolutionReceived : WWWReceivedBaseModel
{
	private int gold;
	private MonsterListMaster monster_list;

    public int Gold { get { return gold; } }


    public MonsterListMaster MonsterList { get { return monster_list; } }

	protected override void ConvertToModel(IDictionary body)
	{
		monster_list = new MonsterListMaster();
		monster_list.ConvertToModel(body);

		gold = GetInteger(body, "gold");
	}
}
