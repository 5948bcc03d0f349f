/*
 * Passes when the player team's GetGraveStoneCount equals args exactly; a null playerTeam returns
 * false before the team is cast to PlayerTeamController.
 */
using UnityEngine;

public class EnemyThinkEqualGraveStoneCount : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.EqualGraveStoneCount; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		if (playerTeam == null)
		{
			return false;
		}

		PlayerTeamController playerTeamController = playerTeam as PlayerTeamController;

		if (playerTeamController.GetGraveStoneCount() == args)
		{
			return true;
		}

		return false;
	}
}
