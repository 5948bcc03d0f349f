/*
 * Passes when the player team's WillAlivedMonsterList holds strictly fewer than args entries: two
 * entries pass args 3 and fail args 2.
 */
using System;

public class EnemyThinkLesserPlayerDeadCount : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.LesserPlayerDeadCount; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		if (playerTeam.WillAlivedMonsterList.Count < args)
		{
			return true;
		}

		return false;
	}
}
