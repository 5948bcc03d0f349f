/*
 * Succeeds when the monster to the actor's left in the player team exists and has tribe value Arg.
 */
using UnityEngine;

public class AbilityConditionLeftMonsterTribe : AbilityConditionBase
{
	public override int ID
	{
		get
		{
			return 13;
		}
	}

	public override bool IsSuccess(MonsterController actor, PlayerTeamController playerTeam, MonsterTeamController enemyTeam)
	{
		int num = actor.GetTeamIndex() - 1;
		// Slot 0 wraps to the last slot, so with 5 slots its left neighbour is slot 4.
		if (num < 0)
		{
			num = playerTeam.GetControllers().Length - 1;
		}
		MonsterController controller = playerTeam.GetController(num);
		return controller != null && (int)controller.Status.Tribe.Tribe == this.Arg;
	}
}
