/*
 * Changes the skill points of the ability's targets by Args1 for each enabled drop item. A
 * non-negative Args1 heals and a negative one consumes, and targets are addressed by UniqueIndex.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbilityHealSkillPointItemBoxCount : MonsterAbilityComponent
{
	public override int ID{ get{ return 4035; } }
	public override void ExecSkill(Ability ability,MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		List<MonsterController> list = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);
		PlayerTeamController playerTeam = insideTeam as PlayerTeamController;

		if (playerTeam == null)
			return;

		// There is no check for zero here, so an empty list leads to calls with an amount of 0.
		int skillPointItemBoxCount = playerTeam.GetEnableDropItemList().Count;

		foreach (MonsterController targetMc in list)
		{
			HealSkillPoint(targetMc, playerTeam, skillPointItemBoxCount);
		}
	}

	private void HealSkillPoint(MonsterController target, PlayerTeamController playerTeam, int boxCount)
	{
		if(target == null || target.IsDead() || playerTeam == null)
			return;

		// Args1 -5 with 3 boxes gives -15, and the else branch then consumes 15.
		int healSkillPoint = Args1 * boxCount;

		if (Args1 >= 0)
		{
			playerTeam.HealSkillPointUniqueIndex(target.UniqueIndex, healSkillPoint);
		}
		else
		{
			playerTeam.ConsumeSkillPointUniqueIndex(target.UniqueIndex, -healSkillPoint, true);
		}
	}
}
