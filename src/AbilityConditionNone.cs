/// <summary>
/// Always succeeds, so an ability with this trigger fires unconditionally.
/// </summary>
public class AbilityConditionNone : AbilityConditionBase
{
	public override int ID
	{
		get
		{
			return 0;
		}
	}

	public override bool IsSuccess(MonsterController actor, PlayerTeamController playerTeam, MonsterTeamController enemyTeam)
	{
		return true;
	}
}
