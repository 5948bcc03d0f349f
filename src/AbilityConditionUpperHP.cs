/// <summary>
/// Succeeds when the rounded ratio of current to master HP is at or above Arg percent; Arg 80
/// passes at 900 of 1000 HP.
/// </summary>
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
		float currentHp = actor.Status.RuntimeStatus.HP;
		float maxHp = actor.Status.MasterStatus.HP;
		float hpRate = Utility.RoundUp(currentHp / maxHp, 3);
		float threshold = Utility.RoundUp((float)this.Arg * 0.01f, 3);
		return hpRate >= threshold;
	}
}
