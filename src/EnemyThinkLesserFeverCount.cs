/// <summary>
/// Passes when the game-wide KPI FeverCount is strictly below args; the teams and this enemy's
/// state do not affect the result.
/// </summary>
public class EnemyThinkLesserFeverCount : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.LesserFeverCount; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		if (AbstractManager<GameManager>.GetInstance().KPI.FeverCount < args)
		{
			return true;
		}

		return false;
	}
}
