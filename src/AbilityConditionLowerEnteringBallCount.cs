/// <summary>
/// Succeeds when the actor is a MonsterCardController whose ChargedEnergy is at most Arg; any other
/// actor fails.
/// </summary>
public class AbilityConditionLowerEnteringBallCount : AbilityConditionBase
{
	public override int ID
	{
		get
		{
			return 2;
		}
	}

	public override bool IsSuccess(MonsterController actor, PlayerTeamController playerTeam, MonsterTeamController enemyTeam)
	{
		MonsterCardController monsterCardController = actor as MonsterCardController;
		return !(monsterCardController == null) && monsterCardController.ChargedEnergy <= this.Arg;
	}
}
