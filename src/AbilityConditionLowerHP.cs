public class AbilityConditionLowerHP : AbilityConditionBase
{
	public override int ID
	{
		get
		{
			return 4;
		}
	}

	public override bool IsSuccess(MonsterController actor, PlayerTeamController playerTeam, MonsterTeamController enemyTeam)
	{
		float num = actor.Status.RuntimeStatus.HP;
		float num2 = actor.Status.MasterStatus.HP;
		// Both sides are rounded up to 3 decimals before comparing. For example, 333/1000 gives
		// 0.333, and Arg 50 gives 0.5. Equal passes.
		float num3 = Utility.RoundUp(num / num2, 3);
		float num4 = Utility.RoundUp((float)this.Arg * 0.01f, 3);
		return num3 <= num4;
	}
}
