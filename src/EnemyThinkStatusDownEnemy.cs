/// <summary>
/// Passes when this enemy's own IsBadCondition is true; args and both teams are ignored.
/// </summary>
public class EnemyThinkStatusDownEnemy : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.StatusDownEnemy; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		return thisController.IsBadCondition();
	}
}
