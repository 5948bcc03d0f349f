/// <summary>
/// Passes when the game-wide KPI FeverCount is at least args, inclusive; the teams and this enemy's
/// state do not affect it.
/// </summary>
public class EnemyThinkGreaterFeverCount : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.GreaterFeverCount; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		if (args <= AbstractManager<GameManager>.GetInstance().KPI.FeverCount)
		{
			return true;
		}

		return false;
	}
}
