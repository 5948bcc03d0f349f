/// <summary>
/// Succeeds when the acting monster itself is dead; Arg plays no part.
/// </summary>
public class AbilityConditionDead : AbilityConditionBase
{
	public override int ID
	{
		get
		{
			return 11;
		}
	}

	public override bool IsSuccess(MonsterController actor, PlayerTeamController playerTeam, MonsterTeamController enemyTeam)
	{
		return actor.IsDead();
	}
}
