/// <summary>
/// Succeeds during fever time unless bonus time is also running; a null team or either delegate
/// left unset makes it fail.
/// </summary>
public class AbilityConditionFeverExceptBonus : AbilityConditionBase
{
	public override int ID
	{
		get
		{
			return 18;
		}
	}

	public override bool IsSuccess(MonsterController actor, PlayerTeamController playerTeam, MonsterTeamController enemyTeam)
	{
		if (playerTeam == null || playerTeam.IsFeverTime == null || playerTeam.IsBonusTime == null)
		{
			return false;
		}
		return playerTeam.IsFeverTime() && !playerTeam.IsBonusTime();
	}
}
