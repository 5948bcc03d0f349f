/// <summary>
/// Succeeds when the player team has at least Arg living monsters; Arg 3 passes with three or more
/// alive.
/// </summary>
public class AbilityConditionAliveCount : AbilityConditionBase
{
	public override int ID
	{
		get
		{
			return 8;
		}
	}

	public override bool IsSuccess(MonsterController actor, PlayerTeamController playerTeam, MonsterTeamController enemyTeam)
	{
		return playerTeam.AlivedMonsterList.Count >= this.Arg;
	}
}
