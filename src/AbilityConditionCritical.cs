/// <summary>
/// Succeeds when the actor's StatusFactor reports a critical attack, whatever Arg holds.
/// </summary>
public class AbilityConditionCritical : AbilityConditionBase
{
	public override int ID
	{
		get
		{
			return 7;
		}
	}

	public override bool IsSuccess(MonsterController actor, PlayerTeamController playerTeam, MonsterTeamController enemyTeam)
	{
		return actor.StatusFactor.IsCriticalAttack;
	}
}
