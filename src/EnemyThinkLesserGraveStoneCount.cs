/*
 * Passes when the player team's GetGraveStoneCount is strictly below args; a null playerTeam
 * returns false first. Two grave stones pass args 3 and fail args 2.
 */
using UnityEngine;

public class EnemyThinkLesserGraveStoneCount : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.LesserGraveStoneCount; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		if (playerTeam == null)
		{
			return false;
		}

		PlayerTeamController playerTeamController = playerTeam as PlayerTeamController;

		if (playerTeamController.GetGraveStoneCount() < args)
		{
			return true;
		}

		return false;
	}
}
