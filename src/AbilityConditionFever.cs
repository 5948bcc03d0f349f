/// <summary>
/// Succeeds only during fever time; a null player team or an unset IsFeverTime delegate counts as
/// no fever.
/// </summary>
public class AbilityConditionFever : AbilityConditionBase
{
	public override int ID
	{
		get
		{
			return 10;
		}
	}

	public override bool IsSuccess(MonsterController actor, PlayerTeamController playerTeam, MonsterTeamController enemyTeam)
	{
		if (playerTeam == null || playerTeam.IsFeverTime == null)
		{
			return false;
		}
		if (playerTeam.IsFeverTime())
		{
			return true;
		}
		return false;
	}
}
