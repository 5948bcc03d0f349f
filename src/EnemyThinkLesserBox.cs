/*
 * Passes when the player team is a PlayerTeamController whose GetEnableDropItemList has strictly
 * fewer than args entries; other team types fail. Two entries pass args 3 but fail args 2.
 */
using System;
using System.Linq;

public class EnemyThinkLesserBox : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.LesserBox; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		PlayerTeamController playerTeamController = playerTeam as PlayerTeamController;
		if (playerTeamController != null)
		{
			if (playerTeamController.GetEnableDropItemList != null && playerTeamController.GetEnableDropItemList().Count < args)
			{
				return true;
			}
		}

		return false;
	}
}
