/*
 * Passes when the player team's GetGraveStoneCount differs from args; a null playerTeam returns
 * false, so in that case this is not the inverse of EqualGraveStoneCount, because both fail.
 */
using UnityEngine;

public class EnemyThinkNotEqualGraveStoneCount : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.NotEqualGraveStoneCount; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		if (playerTeam == null)
		{
			return false;
		}

		PlayerTeamController playerTeamController = playerTeam as PlayerTeamController;

		if (playerTeamController.GetGraveStoneCount() != args)
		{
			return true;
		}

		return false;
	}
}
