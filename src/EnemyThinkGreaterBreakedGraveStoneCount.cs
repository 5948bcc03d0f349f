/// <summary>
/// Passes when the game-wide KPI BreakedGraveStoneCount is at least args; it reads neither team nor
/// this enemy.
/// </summary>
public class EnemyThinkGreaterBreakedGraveStoneCount : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.GreaterBreakedGraveStoneCount; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		return args <= AbstractManager<GameManager>.GetInstance().KPI.BreakedGraveStoneCount;
	}
}
