/*
 * Applies a MonsterStatusCritical to each ability target selected by SkillTarget, with the actor
 * passed as the source. PreCheckAbility applies it with isAwake true and then calls the base
 * PreCheckAbility. ExecSkill applies it with isAwake false.
 */
using System.Collections.Generic;
using UnityEngine;

internal class AbilityCriticalUp : MonsterAbilityComponent
{
	public override int ID
	{
		get
		{
			return 1004;
		}
	}

	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
		List<MonsterController> abilityTargetControllers = MonsterAbilityComponent.GetAbilityTargetControllers(actor, insideTeam, this.SkillTarget);
		foreach (MonsterController target in abilityTargetControllers)
		{
			this.CriticalUp(target, true, actor);
		}
		base.PreCheckAbility(ability, actor, insideTeam);
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> abilityTargetControllers = MonsterAbilityComponent.GetAbilityTargetControllers(actor, insideTeam, this.SkillTarget);
		foreach (MonsterController target in abilityTargetControllers)
		{
			this.CriticalUp(target, false, actor);
		}
	}

	private void CriticalUp(MonsterController target, bool isAwake, MonsterController actor)
	{
		// Null or dead targets return before PushExecSkill, so the stack on the target is left
		// untouched.
		if (target == null || target.IsDead())
		{
			return;
		}
		target.PushExecSkill(this);
		MonsterStatusCritical monsterStatusCritical = new MonsterStatusCritical();
		// Args1 becomes Factor unscaled, so 20 gives a Factor of 20. Keep PopExecSkill paired with
		// the push above.
		monsterStatusCritical.Factor = this.Args1;
		target.ApplyCondition(actor, monsterStatusCritical, isAwake);
		target.PopExecSkill();
	}
}
