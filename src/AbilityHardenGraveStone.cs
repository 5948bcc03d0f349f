/*
 * Restores endurance to the grave stones held by the player team, each by Args1. All of them are
 * restored for All; otherwise one is picked at random.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class AbilityHardenGraveStone : MonsterAbilityComponent
{
	public override int ID{ get{ return 4023; } }

	public override void ExecSkill(Ability ability,MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		PlayerTeamController playerTeam = insideTeam as PlayerTeamController;
		
		List<GimmickGraveStoneController> graveStoneList = playerTeam.GraveStoneList;
		
		// An empty list returns early, which also keeps the random range below from being empty.
		if (graveStoneList.Count <= 0)
		{
			return;
		}

		switch (SkillTarget)
		{
			case MonsterSkillComponent.eSkillTarget.All:
				{
					foreach (GimmickGraveStoneController graveStone in graveStoneList)
					{
						graveStone.HealEndurance(Args1);
					}
				}
				break;
			default:
				{
					// The integer Range excludes its maximum, so the index stays within 0 to Count
					// - 1.
					int index = UnityEngine.Random.Range(0, graveStoneList.Count);

					graveStoneList[index].HealEndurance(Args1);
				}
				break;
		}
	}
}
