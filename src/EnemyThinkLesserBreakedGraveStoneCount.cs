/// <summary>
/// Passes when the game-wide KPI BreakedGraveStoneCount is strictly below args; it reads neither
/// team nor this enemy.
/// </summary>
public class EnemyThinkLesserBreakedGraveStoneCount : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.LesserBreakedGraveStoneCount; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		return AbstractManager<GameManager>.GetInstance().KPI.BreakedGraveStoneCount < args;
	}
}
