/*
 * Passes when the player team's WillAlivedMonsterList holds at least args entries, inclusive:
 * three entries pass args 3 and fail args 4.
 */
using System;

public class EnemyThinkGreaterPlayerDeadCount : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.GreaterPlayerDeadCount; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		if (args <= playerTeam.WillAlivedMonsterList.Count)
		{
			return true;
		}

		return false;
	}
}
