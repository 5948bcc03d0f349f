/*
 * Passes when the player team's GetGraveStoneCount is at least args, inclusive; a null playerTeam
 * returns false first. Three grave stones pass args 3 but fail args 4.
 */
using UnityEngine;

public class EnemyThinkGreaterGraveStoneCount : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.GreaterGraveStoneCount; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		if (playerTeam == null)
		{
			return false;
		}

		PlayerTeamController playerTeamController = playerTeam as PlayerTeamController;

		if (playerTeamController.GetGraveStoneCount() >= args)
		{
			return true;
		}

		return false;
	}
}
