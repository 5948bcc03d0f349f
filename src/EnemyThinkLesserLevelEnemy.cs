/// <summary>
/// Passes when this enemy's Status.Level is strictly below args: level 9 passes args 10, and level
/// 10 fails.
/// </summary>
public class EnemyThinkLesserLevelEnemy : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.LesserLevelEnemy; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		if (thisController.Status.Level < args)
		{
			return true;
		}

		return false;
	}
}
