/// <summary>
/// Passes only when this enemy's StatusFactor.AttackFactor exceeds 1.0; a factor of exactly 1.0
/// fails.
/// </summary>
public class EnemyThinkPowerUpSelf : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.PowerUpSelf; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		return 1.0f < thisController.StatusFactor.AttackFactor;
	}
}
