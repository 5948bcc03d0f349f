public class AbilityConditionUpperHP : AbilityConditionBase
{
	public override int ID
	{
		get
		{
			return 5;
		}
	}

	public override bool IsSuccess(MonsterController actor, PlayerTeamController playerTeam, MonsterTeamController enemyTeam)
	{
		float num = actor.Status.RuntimeStatus.HP;
		float num2 = actor.Status.MasterStatus.HP;
		// Same rounding as the lower HP check, but inclusive upward. Arg 100 needs full HP.
		float num3 = Utility.RoundUp(num / num2, 3);
		float num4 = Utility.RoundUp((float)this.Arg * 0.01f, 3);
		return num3 >= num4;
	}
}
