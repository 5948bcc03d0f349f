/// <summary>
/// Passes when this enemy's own IsGoodCondition is true; args and both teams are ignored.
/// </summary>
public class EnemyThinkStatusUpEnemy : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.StatusUpEnemy; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		return thisController.IsGoodCondition();
	}
}
