/*
 * Succeeds only when the enemy team's active monster has a tribe whose enum value equals Arg.
 */
using UnityEngine;

public class AbilityConditionAttribute : AbilityConditionBase
{
	public override int ID
	{
		get
		{
			return 1;
		}
	}

	public override bool IsSuccess(MonsterController actor, PlayerTeamController playerTeam, MonsterTeamController enemyTeam)
	{
		EnemyTeamController enemyTeamController = enemyTeam as EnemyTeamController;
		// A team that is not an EnemyTeamController, or one without an active monster, leaves
		// nothing to compare, so the check fails.
		if (enemyTeamController == null || enemyTeamController.ActiveController == null)
		{
			return false;
		}
		bool result = false;
		if ((int)enemyTeamController.ActiveController.Status.Tribe.Tribe == this.Arg)
		{
			result = true;
		}
		return result;
	}
}
