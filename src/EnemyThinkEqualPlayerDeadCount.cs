public class EnemyThinkEqualPlayerDeadCount : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkID.EQUAL_PLAYER_DEAD_COUNT; }
	}

	/// <summary>
	/// Compares the size of the player team's WillAlivedMonsterList with args, exactly.
	/// </summary>
	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		if( playerTeam.WillAlivedMonsterList.Count == args)
		{
			return true;
		}

		return false;
	}
}
