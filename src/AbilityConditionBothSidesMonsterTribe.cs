/*
 * Succeeds only when both of the actor's neighbours in the player team exist and have tribe value
 * Arg, with the slots wrapping around the ends.
 */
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
		int leftIndex = actor.GetTeamIndex() - 1;
		// With 5 slots, an actor at slot 0 checks slots 4 and 1, and an actor at slot 4 checks
		// slots 3 and 0.
		if (leftIndex < 0)
		{
			leftIndex = playerTeam.GetControllers().Length - 1;
		}
		MonsterController left = playerTeam.GetController(leftIndex);
		bool leftMatches = left != null && (int)left.Status.Tribe.Tribe == this.Arg;
		int rightIndex = actor.GetTeamIndex();
		rightIndex++;
		rightIndex %= playerTeam.GetControllers().Length;
		MonsterController right = playerTeam.GetController(rightIndex);
		bool rightMatches = right != null && (int)right.Status.Tribe.Tribe == this.Arg;
		return leftMatches && rightMatches;
	}
}
