/// <summary>
/// Scales args to a fraction, args times 0.01, and passes when the player team's GetFeverStockRate
/// is strictly below it: a rate of 0.4 passes args 50.
/// </summary>
public class EnemyThinkLesserFeverRate : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.LesserFeverRate; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		PlayerTeamController playerTeamController = playerTeam as PlayerTeamController;

		if (playerTeamController.GetFeverStockRate() < args * 0.01f)
		{
			return true;
		}

		return false;
	}
}
