/*
 * Applies a MonsterStatusAppendItemBoxCount to each ability target chosen by SkillTarget, in both
 * the pre-check pass (isAwake true, followed by the base PreCheckAbility) and the execution pass
 * (isAwake false). The status takes a count from Args1 and a rate from Args2.
 */
using System.Collections.Generic;
using UnityEngine;

public class AbilityAppendItemBoxCount : MonsterAbilityComponent
{
	public override int ID
	{
		get
		{
			return 4009;
		}
	}

	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
		List<MonsterController> abilityTargetControllers = MonsterAbilityComponent.GetAbilityTargetControllers(actor, insideTeam, this.SkillTarget);
		foreach (MonsterController mc in abilityTargetControllers)
		{
			this.AppendItemBoxCount(mc, true, actor);
		}
		base.PreCheckAbility(ability, actor, insideTeam);
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> abilityTargetControllers = MonsterAbilityComponent.GetAbilityTargetControllers(actor, insideTeam, this.SkillTarget);
		foreach (MonsterController mc in abilityTargetControllers)
		{
			this.AppendItemBoxCount(mc, false, actor);
		}
	}

	private void AppendItemBoxCount(MonsterController mc, bool isAwake, MonsterController actor)
	{
		// Dead or missing targets are skipped before the push, so the pop is never owed.
		if (mc == null || mc.IsDead())
		{
			return;
		}
		mc.PushExecSkill(this);
		MonsterStatusAppendItemBoxCount monsterStatusAppendItemBoxCount = new MonsterStatusAppendItemBoxCount();
		monsterStatusAppendItemBoxCount.AppendItemBoxCount = this.Args1;
		// Args2 is a percentage: 30 becomes an AppendRate of 0.3, and 100 becomes 1.0.
		monsterStatusAppendItemBoxCount.AppendRate = (float)this.Args2 * 0.01f;
		mc.ApplyCondition(actor, monsterStatusAppendItemBoxCount, isAwake);
		mc.PopExecSkill();
	}
}
