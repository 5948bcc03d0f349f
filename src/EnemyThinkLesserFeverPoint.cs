/// <summary>
/// Passes when the player team is a PlayerTeamController whose GetFeverPoint is strictly below
/// args; any other team type, or a null team, returns false.
/// </summary>
public class EnemyThinkLesserFeverPoint : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.LesserFeverPoint; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		PlayerTeamController playerTeamController = playerTeam as PlayerTeamController;
		if (playerTeamController != null)
		{
			if(playerTeamController.GetFeverPoint() < args)
			{
				return true;
			}
		}

		return false;
	}
}
