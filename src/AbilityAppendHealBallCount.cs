/*
 * Applies a MonsterStatusAppendHealBallCount that carries Args1 as AppendHealCount to every
 * ability target chosen by SkillTarget, with the acting monster passed as the source.
 * PreCheckAbility applies it with isAwake true and then calls the base PreCheckAbility. ExecSkill
 * applies it with isAwake false. Each application is bracketed by PushExecSkill and PopExecSkill
 * on the target.
 */
using System.Collections.Generic;
using UnityEngine;

public class AbilityAppendHealBallCount : MonsterAbilityComponent
{
	public override int ID
	{
		get
		{
			return 4019;
		}
	}

	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
		List<MonsterController> abilityTargetControllers = MonsterAbilityComponent.GetAbilityTargetControllers(actor, insideTeam, this.SkillTarget);
		foreach (MonsterController target in abilityTargetControllers)
		{
			this.AppendHealBallCount(target, true, actor);
		}
		base.PreCheckAbility(ability, actor, insideTeam);
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> abilityTargetControllers = MonsterAbilityComponent.GetAbilityTargetControllers(actor, insideTeam, this.SkillTarget);
		foreach (MonsterController target in abilityTargetControllers)
		{
			this.AppendHealBallCount(target, false, actor);
		}
	}

	private void AppendHealBallCount(MonsterController target, bool isAwake, MonsterController actor)
	{
		// Null or dead targets are skipped before the push, which keeps the push/pop pair
		// balanced.
		if (target == null || target.IsDead())
		{
			return;
		}
		target.PushExecSkill(this);
		MonsterStatusAppendHealBallCount monsterStatusAppendHealBallCount = new MonsterStatusAppendHealBallCount();
		monsterStatusAppendHealBallCount.AppendHealCount = this.Args1;
		target.ApplyCondition(actor, monsterStatusAppendHealBallCount, isAwake);
		target.PopExecSkill();
	}
}
