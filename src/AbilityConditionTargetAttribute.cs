/// <summary>
/// Looks up the enemy at the index the player team's Selecter picks for the actor, and succeeds
/// when that enemy exists with tribe value Arg. A missing team or Selecter makes it fail.
/// </summary>
public class AbilityConditionTargetAttribute : AbilityConditionBase
{
	public override int ID
	{
		get
		{
			return 6;
		}
	}

	public override bool IsSuccess(MonsterController actor, PlayerTeamController playerTeam, MonsterTeamController enemyTeam)
	{
		if (playerTeam == null || playerTeam.Selecter == null || enemyTeam == null)
		{
			return false;
		}
		int targetIndex = playerTeam.Selecter.GetTargetIndex(actor);
		MonsterController controller = enemyTeam.GetController(targetIndex);
		return controller != null && (int)controller.Status.Tribe.Tribe == this.Arg;
	}
}
