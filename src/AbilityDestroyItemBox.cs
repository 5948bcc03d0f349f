/*
 * At execution, destroys up to Args1 of the player team's enabled drop items, picked at random.
 * The empty pre-check override means nothing happens before execution.
 */
using System;
using UnityEngine;

public class AbilityDestroyItemBox : MonsterAbilityComponent
{
	public override int ID
	{
		get
		{
			return 4030;
		}
	}

	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		PlayerTeamController playerTeamController = insideTeam as PlayerTeamController;
		int count = playerTeamController.GetEnableDropItemList().Count;
		// Args1 5 with 2 items destroys 2, and an Args1 of 0 or less destroys none.
		int num = Mathf.Min(this.Args1, count);
		for (int i = 0; i < num; i++)
		{
			// The random range is read from the list on each pass instead of reusing count.
			int index = UnityEngine.Random.Range(0, playerTeamController.GetEnableDropItemList().Count);
			playerTeamController.DestroyDropItem(index);
		}
	}
}
