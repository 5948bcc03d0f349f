using System;

public class EnemyThinkLesserEnemyDeadCount : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkID.LESSER_ENEMY_DEAD_COUNT; }
	}

	/// <summary>
	/// Strictly below args, measured on the enemy team's WillAlivedMonsterList count.
	/// </summary>
	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		if (enemyTeam.WillAlivedMonsterList.Count < args)
		{
			return true;
		}

		return false;
	}
}
