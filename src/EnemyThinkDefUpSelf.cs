/// <summary>
/// Enemy think condition that passes only when this enemy's StatusFactor.DefenseFactor exceeds 1.0;
/// a factor of exactly 1.0 fails.
/// </summary>
public class EnemyThinkDefUpSelf : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.DefUpSelf; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		return 1.0f < thisController.StatusFactor.DefenseFactor;
	}
}
