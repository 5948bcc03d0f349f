/// <summary>
/// Succeeds when the actor is a MonsterCardController holding at least Arg ChargedEnergy; any other
/// actor type fails.
/// </summary>
public class AbilityConditionUpperEnteringBallCount : AbilityConditionBase
{
	public override int ID
	{
		get
		{
			return 3;
		}
	}

	public override bool IsSuccess(MonsterController actor, PlayerTeamController playerTeam, MonsterTeamController enemyTeam)
	{
		MonsterCardController monsterCardController = actor as MonsterCardController;
		return !(monsterCardController == null) && monsterCardController.ChargedEnergy >= this.Arg;
	}
}
