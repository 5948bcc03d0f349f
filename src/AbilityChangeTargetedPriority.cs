/*
 * Applies a MonsterStatusTargetedPriority to every ability target chosen by SkillTarget, with
 * isAwake true during pre-check and false during execution. The acting monster is passed as the
 * condition's source. Each application is bracketed by PushExecSkill and PopExecSkill on the
 * target.
 */
using System.Collections.Generic;
using UnityEngine;

public class AbilityChangeTargetedPriority : MonsterAbilityComponent
{
	public override int ID
	{
		get
		{
			return 4016;
		}
	}

	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
		List<MonsterController> abilityTargetControllers = MonsterAbilityComponent.GetAbilityTargetControllers(actor, insideTeam, this.SkillTarget);
		foreach (MonsterController mc in abilityTargetControllers)
		{
			this.ChangePriority(mc, true, actor);
		}
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> abilityTargetControllers = MonsterAbilityComponent.GetAbilityTargetControllers(actor, insideTeam, this.SkillTarget);
		foreach (MonsterController mc in abilityTargetControllers)
		{
			this.ChangePriority(mc, false, actor);
		}
	}

	private void ChangePriority(MonsterController mc, bool isAwake, MonsterController actor)
	{
		// Null or dead targets are skipped before the push, so no pop is needed.
		if (mc == null || mc.IsDead())
		{
			return;
		}
		// Keep PopExecSkill paired with this push; a return placed between them would leave this
		// component pushed.
		mc.PushExecSkill(this);
		MonsterStatusTargetedPriority monsterStatusTargetedPriority = new MonsterStatusTargetedPriority();
		// Args1 is taken as-is, with no percent scaling, so 3 gives a priority of 3.
		monsterStatusTargetedPriority.Factor = this.Args1;
		mc.ApplyCondition(actor, monsterStatusTargetedPriority, isAwake);
		mc.PopExecSkill();
	}
}
