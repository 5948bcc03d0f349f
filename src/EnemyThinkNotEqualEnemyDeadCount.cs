/*
 * Passes whenever the size of the enemy team's WillAlivedMonsterList differs from args: two
 * entries pass args 3 and fail args 2.
 */
using System;

public class EnemyThinkNotEqualEnemyDeadCount : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.NotEqualEnemyDeadCount; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		if (args != enemyTeam.WillAlivedMonsterList.Count)
		{
			return true;
		}

		return false;
	}
}
