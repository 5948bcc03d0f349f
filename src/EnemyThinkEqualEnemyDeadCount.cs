/*
 * Passes only when the enemy team's WillAlivedMonsterList holds exactly args entries; with args 2,
 * two entries pass and three fail.
 */
using System;

public class EnemyThinkEqualEnemyDeadCount : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.EqualEnemyDeadCount; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		if (args == enemyTeam.WillAlivedMonsterList.Count)
		{
			return true;
		}

		return false;
	}
}
