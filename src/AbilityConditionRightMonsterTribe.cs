/// <summary>
/// Succeeds when the right-hand neighbour exists and has tribe value Arg. The neighbour is found by
/// (index + 1) modulo team size, so the last slot wraps to 0.
/// </summary>
public class AbilityConditionRightMonsterTribe : AbilityConditionBase
{
	public override int ID
	{
		get
		{
			return 12;
		}
	}

	public override bool IsSuccess(MonsterController actor, PlayerTeamController playerTeam, MonsterTeamController enemyTeam)
	{
		int num = actor.GetTeamIndex();
		num++;
		num %= playerTeam.GetControllers().Length;
		MonsterController controller = playerTeam.GetController(num);
		return controller != null && (int)controller.Status.Tribe.Tribe == this.Arg;
	}
}
