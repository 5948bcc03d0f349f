/*
 * Applies a MonsterStatusAttackQuota carrying Args1 to every ability target selected by
 * SkillTarget, with the actor as source. Pre-check applies it with isAwake true and then calls the
 * base PreCheckAbility. Execution applies it with isAwake false.
 */
using System.Collections.Generic;
using UnityEngine;

public class AbilityAttackQuota : MonsterAbilityComponent
{
	public override int ID
	{
		get
		{
			return 1013;
		}
	}

	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
		List<MonsterController> abilityTargetControllers = MonsterAbilityComponent.GetAbilityTargetControllers(actor, insideTeam, this.SkillTarget);
		foreach (MonsterController mc in abilityTargetControllers)
		{
			this.SetQuota(mc, true, actor);
		}
		base.PreCheckAbility(ability, actor, insideTeam);
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> abilityTargetControllers = MonsterAbilityComponent.GetAbilityTargetControllers(actor, insideTeam, this.SkillTarget);
		foreach (MonsterController mc in abilityTargetControllers)
		{
			this.SetQuota(mc, false, actor);
		}
	}

	private void SetQuota(MonsterController mc, bool isAwake, MonsterController actor)
	{
		// Null or dead targets return before PushExecSkill, so the push/pop pair stays matched.
		if (mc == null || mc.IsDead())
		{
			return;
		}
		mc.PushExecSkill(this);
		MonsterStatusAttackQuota monsterStatusAttackQuota = new MonsterStatusAttackQuota();
		// Args1 is copied into AttackQuota unscaled.
		monsterStatusAttackQuota.AttackQuota = this.Args1;
		mc.ApplyCondition(actor, monsterStatusAttackQuota, isAwake);
		mc.PopExecSkill();
	}
}
