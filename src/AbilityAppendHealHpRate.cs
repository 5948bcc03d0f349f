/*
 * Applies a MonsterStatusAppendHealHpRate that carries Args1 as AppendHealRate to each ability
 * target picked by SkillTarget, with the actor recorded as the condition's source. The pre-check
 * pass applies it with isAwake true and then defers to the base PreCheckAbility. Execution repeats
 * the same work with isAwake false.
 */
using System.Collections.Generic;
using UnityEngine;

public class AbilityAppendHealHpRate : MonsterAbilityComponent
{
	public override int ID
	{
		get
		{
			return 4020;
		}
	}

	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
		List<MonsterController> abilityTargetControllers = MonsterAbilityComponent.GetAbilityTargetControllers(actor, insideTeam, this.SkillTarget);
		foreach (MonsterController target in abilityTargetControllers)
		{
			this.AppendHealHpRate(target, true, actor);
		}
		base.PreCheckAbility(ability, actor, insideTeam);
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> abilityTargetControllers = MonsterAbilityComponent.GetAbilityTargetControllers(actor, insideTeam, this.SkillTarget);
		foreach (MonsterController target in abilityTargetControllers)
		{
			this.AppendHealHpRate(target, false, actor);
		}
	}

	private void AppendHealHpRate(MonsterController target, bool isAwake, MonsterController actor)
	{
		// Null or dead targets return before PushExecSkill, so nothing is left pushed.
		if (target == null || target.IsDead())
		{
			return;
		}
		target.PushExecSkill(this);
		MonsterStatusAppendHealHpRate monsterStatusAppendHealHpRate = new MonsterStatusAppendHealHpRate();
		// Args1 goes in unscaled, with no 0.01 percent conversion, so 25 is stored as 25.
		monsterStatusAppendHealHpRate.AppendHealRate = this.Args1;
		target.ApplyCondition(actor, monsterStatusAppendHealHpRate, isAwake);
		target.PopExecSkill();
	}
}
