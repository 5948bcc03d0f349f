using UnityEngine;

public class AbilityConditionBothSidesMonsterTribe : AbilityConditionBase
{
	public override int ID
	{
		get
		{
			return 14;
		}
	}

	public override bool IsSuccess(MonsterController actor, PlayerTeamController playerTeam, MonsterTeamController enemyTeam)
	{
		// The left neighbour wraps: index 0 looks at the last slot.
		int num = actor.GetTeamIndex() - 1;
		if (num < 0)
		{
			num = playerTeam.GetControllers().Length - 1;
		}
		MonsterController controller = playerTeam.GetController(num);
		bool flag = controller != null && (int)controller.Status.Tribe.Tribe == this.Arg;
		int num2 = actor.GetTeamIndex();
		num2++;
		// The right neighbour wraps: the last slot looks at index 0. Both neighbours must match,
		// and an empty slot fails.
		num2 %= playerTeam.GetControllers().Length;
		MonsterController controller2 = playerTeam.GetController(num2);
		bool flag2 = controller2 != null && (int)controller2.Status.Tribe.Tribe == this.Arg;
		return flag && flag2;
	}
}
