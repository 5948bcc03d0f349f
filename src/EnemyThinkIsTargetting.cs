/// <summary>
/// Passes when the player team is a PlayerTeamController whose Selecter has a valid ActiveSlotIndex
/// equal to this enemy's team index; the checks short-circuit, so a null Selecter or an invalid
/// slot returns false before Value is read.
/// </summary>
public class EnemyThinkIsTargetting : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.IsTargetting; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		PlayerTeamController playerController = playerTeam as PlayerTeamController;
		if (playerController != null)
		{
			if (
				playerController.Selecter != null
				&& playerController.Selecter.ActiveSlotIndex.IsValid
				&& thisController.GetTeamIndex() == playerController.Selecter.ActiveSlotIndex.Value
			   )
			{
				return true;
			}
		}
		return false;
	}
}
