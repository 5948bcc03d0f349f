/// <summary>
/// Passes only when this enemy's StatusFactor.AttackFactor is below 1.0; a factor of exactly 1.0
/// fails.
/// </summary>
public class EnemyThinkPowerDownSelf : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.PowerDownSelf; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		return thisController.StatusFactor.AttackFactor < 1.0f;
	}
}
