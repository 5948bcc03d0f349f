/*
 * Applies a MonsterStatusAppendGraveStoneEndurance whose AppendEndurance is Args1 to every ability
 * target from SkillTarget. The acting monster is passed as the condition's source. The pre-check
 * pass applies it with isAwake true and then runs the base PreCheckAbility. ExecSkill repeats the
 * application with isAwake false.
 */
using System.Collections.Generic;
using UnityEngine;

public class AbilityChangeGraveStoneEndurance : MonsterAbilityComponent
{
	public override int ID
	{
		get
		{
			return 4018;
		}
	}

	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
		List<MonsterController> abilityTargetControllers = MonsterAbilityComponent.GetAbilityTargetControllers(actor, insideTeam, this.SkillTarget);
		foreach (MonsterController target in abilityTargetControllers)
		{
			this.ChangeGraveStoneEndurance(target, true, ability, actor);
		}
		base.PreCheckAbility(ability, actor, insideTeam);
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> abilityTargetControllers = MonsterAbilityComponent.GetAbilityTargetControllers(actor, insideTeam, this.SkillTarget);
		foreach (MonsterController target in abilityTargetControllers)
		{
			this.ChangeGraveStoneEndurance(target, false, ability, actor);
		}
	}

	private void ChangeGraveStoneEndurance(MonsterController mc, bool isAwake, Ability ability, MonsterController actor)
	{
		// Missing or dead targets return before PushExecSkill, keeping the push/pop pair balanced.
		if (mc == null || mc.IsDead())
		{
			return;
		}
		mc.PushExecSkill(this);
		MonsterStatusAppendGraveStoneEndurance monsterStatusAppendGraveStoneEndurance = new MonsterStatusAppendGraveStoneEndurance();
		// Args1 is stored unscaled, so 2 adds an endurance of 2.
		monsterStatusAppendGraveStoneEndurance.AppendEndurance = this.Args1;
		mc.ApplyCondition(actor, monsterStatusAppendGraveStoneEndurance, isAwake);
		mc.PopExecSkill();
	}
}
