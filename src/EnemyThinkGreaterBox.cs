/*
 * Passes when the player team is a PlayerTeamController whose GetEnableDropItemList has at least
 * args entries; other team types fail. With args 3, three entries pass.
 */
using System;
using System.Linq;

public class EnemyThinkGreaterBox : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.GreaterBox; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		PlayerTeamController playerTeamController = playerTeam as PlayerTeamController;
		if(playerTeamController != null)
		{
			if (playerTeamController.GetEnableDropItemList != null && args <= playerTeamController.GetEnableDropItemList().Count)
			{
				return true;
			}
		}

		return false;
	}
}
