/// <summary>
/// Succeeds when current HP over master HP, after Utility.RoundUp, is at or below Arg percent; Arg
/// 30 passes at 250 of 1000 HP.
/// </summary>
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
		float currentHp = actor.Status.RuntimeStatus.HP;
		float maxHp = actor.Status.MasterStatus.HP;
		float hpRate = Utility.RoundUp(currentHp / maxHp, 3);
		float threshold = Utility.RoundUp((float)this.Arg * 0.01f, 3);
		return hpRate <= threshold;
	}
}
