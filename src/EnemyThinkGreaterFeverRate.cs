/// <summary>
/// Scales args to a fraction, args times 0.01, and passes when the player team's GetFeverStockRate
/// reaches it: with args 50, the rate must be at least 0.5.
/// </summary>
public class EnemyThinkGreaterFeverRate : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.GreaterFeverRate; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		PlayerTeamController playerTeamController = playerTeam as PlayerTeamController;

		if (args * 0.01f <= playerTeamController.GetFeverStockRate())
		{
			return true;
		}

		return false;
	}
}
