/*
 * Counts enemy-team controllers that are non-null and not IsDead, and passes only when exactly one
 * remains; zero, two or more all fail, and args is not read.
 */
using UnityEngine;

public class EnemyThinkSingle : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.Single; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		int count = 0;

		foreach (MonsterController mc in enemyTeam.GetControllers())
		{
			if (mc == null) continue;
			if (mc.IsDead()) continue;
			count++;
		}

		if (count == 1)
		{
			return true;
		}

		return false;
	}
}
