using System;

public class EnemyThinkGreaterEnemyDeadCount : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkID.GREATER_ENEMY_DEAD_COUNT; }
	}

	/// <summary>
	/// Inclusive: args or more entries in the enemy team's WillAlivedMonsterList.
	/// </summary>
	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		if (args <= enemyTeam.WillAlivedMonsterList.Count)
		{
			return true;
		}

		return false;
	}
}
