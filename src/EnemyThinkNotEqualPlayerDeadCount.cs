/// <summary>
/// Passes whenever the size of the player team's WillAlivedMonsterList differs from args: three
/// entries pass args 2 and fail args 3.
/// </summary>
public class EnemyThinkNotEqualPlayerDeadCount : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.NotEqualPlayerDeadCount; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		if (playerTeam.WillAlivedMonsterList.Count != args)
		{
			return true;
		}

		return false;
	}
}
