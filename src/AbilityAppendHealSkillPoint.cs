/*
 * Gives every ability target selected by SkillTarget a MonsterStatusAppendHealSkillPoint whose
 * AppendHealCount is Args1, with the actor as the source. The pre-check pass sets isAwake and then
 * runs the base PreCheckAbility. ExecSkill applies the same status with isAwake false.
 */
using System.Collections.Generic;
using UnityEngine;

public class AbilityAppendHealSkillPoint : MonsterAbilityComponent
{
	public override int ID
	{
		get
		{
			return 4007;
		}
	}

	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
		List<MonsterController> abilityTargetControllers = MonsterAbilityComponent.GetAbilityTargetControllers(actor, insideTeam, this.SkillTarget);
		foreach (MonsterController target in abilityTargetControllers)
		{
			this.AppendHealSkillPoint(target, true, actor);
		}
		base.PreCheckAbility(ability, actor, insideTeam);
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> abilityTargetControllers = MonsterAbilityComponent.GetAbilityTargetControllers(actor, insideTeam, this.SkillTarget);
		foreach (MonsterController target in abilityTargetControllers)
		{
			this.AppendHealSkillPoint(target, false, actor);
		}
	}

	private void AppendHealSkillPoint(MonsterController target, bool isAwake, MonsterController actor)
	{
		if (target == null || target.IsDead())
		{
			return;
		}
		// PushExecSkill and PopExecSkill must stay paired around ApplyCondition. An early return
		// added between them would leave this component pushed on the target.
		target.PushExecSkill(this);
		MonsterStatusAppendHealSkillPoint monsterStatusAppendHealSkillPoint = new MonsterStatusAppendHealSkillPoint();
		monsterStatusAppendHealSkillPoint.AppendHealCount = this.Args1;
		target.ApplyCondition(actor, monsterStatusAppendHealSkillPoint, isAwake);
		target.PopExecSkill();
	}
}
