/*
 * Draws an integer from 0 to 99 and succeeds when the draw is at most Arg, so Arg 30 passes for 31
 * of the 100 outcomes.
 */
using System;
using UnityEngine;

public class AbilityConditionRandom : AbilityConditionBase
{
	public override int ID
	{
		get
		{
			return 15;
		}
	}

	public override bool IsSuccess(MonsterController actor, PlayerTeamController playerTeam, MonsterTeamController enemyTeam)
	{
		int num = UnityEngine.Random.Range(0, 100);
		return num <= this.Arg;
	}
}
