/*
 * Passes when the enemy team's WillAlivedMonsterList holds strictly fewer than args entries: one
 * entry passes args 2 and fails args 1.
 */
using System;

public class EnemyThinkLesserEnemyDeadCount : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.LesserEnemyDeadCount; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		if (enemyTeam.WillAlivedMonsterList.Count < args)
		{
			return true;
		}

		return false;
	}
}
