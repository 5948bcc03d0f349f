/// <summary>
/// Passes when the player team is a PlayerTeamController whose GetFeverPoint is at least args; any
/// other team type, or a null team, returns false.
/// </summary>
public class EnemyThinkGreaterFeverPoint : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.GreaterFeverPoint; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		PlayerTeamController playerTeamController = playerTeam as PlayerTeamController;
		if (playerTeamController != null)
		{
			if (args <= playerTeamController.GetFeverPoint())
			{
				return true;
			}
		}

		return false;
	}
}
