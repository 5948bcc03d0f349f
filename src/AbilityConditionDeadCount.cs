/// <summary>
/// Succeeds when the player team's grave-stone count reaches Arg; Arg 2 passes with two or more.
/// </summary>
public class AbilityConditionDeadCount : AbilityConditionBase
{
	public override int ID
	{
		get
		{
			return 9;
		}
	}

	public override bool IsSuccess(MonsterController actor, PlayerTeamController playerTeam, MonsterTeamController enemyTeam)
	{
		return playerTeam.GetGraveStoneCount() >= this.Arg;
	}
}
