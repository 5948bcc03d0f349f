/// <summary>
/// Enemy think condition that passes only when this enemy's StatusFactor.DefenseFactor is below
/// 1.0; a factor of exactly 1.0 fails.
/// </summary>
public class EnemyThinkDefDownSelf : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.DefDownSelf; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		return thisController.StatusFactor.DefenseFactor < 1.0f;
	}
}
