/*
 * Raises or lowers each ability target's skill points by Args1 through the player team, addressing
 * each target by its UniqueIndex. The same work runs in both the pre-check and execution passes,
 * so nothing here depends on which pass is running.
 */
using System.Collections.Generic;
using UnityEngine;

public class AbilityChargeSkillGauge : MonsterAbilityComponent
{
	public override int ID
	{
		get
		{
			return 4001;
		}
	}

	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
		List<MonsterController> abilityTargetControllers = MonsterAbilityComponent.GetAbilityTargetControllers(actor, insideTeam, this.SkillTarget);
		PlayerTeamController playerTeam = insideTeam as PlayerTeamController;
		foreach (MonsterController mc in abilityTargetControllers)
		{
			this.ChargeSkillGauge(mc, playerTeam);
		}
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> abilityTargetControllers = MonsterAbilityComponent.GetAbilityTargetControllers(actor, insideTeam, this.SkillTarget);
		PlayerTeamController playerTeam = insideTeam as PlayerTeamController;
		foreach (MonsterController mc in abilityTargetControllers)
		{
			this.ChargeSkillGauge(mc, playerTeam);
		}
	}

	private void ChargeSkillGauge(MonsterController mc, PlayerTeamController playerTeam)
	{
		// A team that is not a PlayerTeamController makes playerTeam null, and then every target
		// is skipped.
		if (mc == null || mc.IsDead() || playerTeam == null)
		{
			return;
		}
		// The sign of Args1 picks the direction: 15 heals 15 points, -15 consumes 15, and 0 heals
		// zero.
		if (this.Args1 >= 0)
		{
			playerTeam.HealSkillPointUniqueIndex(mc.UniqueIndex, this.Args1);
		}
		else
		{
			playerTeam.ConsumeSkillPointUniqueIndex(mc.UniqueIndex, -this.Args1, true);
		}
	}
}
