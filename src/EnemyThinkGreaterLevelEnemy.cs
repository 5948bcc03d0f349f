/// <summary>
/// Passes when this enemy's Status.Level is at least args, inclusive: a level 10 enemy passes args
/// 10.
/// </summary>
public class EnemyThinkGreaterLevelEnemy : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.GreaterLevelEnemy; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		if (args <= thisController.Status.Level)
		{
			return true;
		}

		return false;
	}
}
