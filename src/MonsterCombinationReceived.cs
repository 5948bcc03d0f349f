/*
 * Result of a combination: gold, a success flag and a monster list that MonsterListMaster reads
 * from the same body.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MonsterCombinationReceived : WWWReceivedBaseModel
{
	private int gold;
	private int is_success;
	private MonsterListMaster monster_list;

	public int Gold { get { return gold; } }

	/// <summary>
	/// True only when the value is 1; 0, 2 or any other value counts as failure.
	/// </summary>
	public bool IsSuccess { get { return is_success == 1; } }

	public MonsterListMaster MonsterList { get { return monster_list; } }

	protected override void ConvertToModel(IDictionary body)
	{
		gold = GetInteger(body, "gold");
		is_success = GetInteger(body, "is_success");

		monster_list = new MonsterListMaster();
		monster_list.ConvertToModel(body);
	}
}
