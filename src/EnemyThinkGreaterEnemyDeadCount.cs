/*
 * Passes when the enemy team's WillAlivedMonsterList holds at least args entries, inclusive: two
 * entries pass args 2 and fail args 3.
 */
using System;

public class EnemyThinkGreaterEnemyDeadCount : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.GreaterEnemyDeadCount; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		if (args <= enemyTeam.WillAlivedMonsterList.Count)
		{
			return true;
		}

		return false;
	}
}
