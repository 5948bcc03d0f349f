/// <summary>
/// Passes only when the player team's WillAlivedMonsterList holds exactly args entries; any other
/// size returns false.
/// </summary>
public class EnemyThinkEqualPlayerDeadCount : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.EqualPlayerDeadCount; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		if( playerTeam.WillAlivedMonsterList.Count == args)
		{
			return true;
		}

		return false;
	}
}
