/*
 * Applies an append-charge-fever-count status carrying Args1 to each living ability target, at
 * pre-check with isAwake true and at execution with isAwake false. The skill is pushed on the
 * target before the status is built and applied, and popped right after.
 */
using System.Collections.Generic;

public class AbilityAppendChargeFeverCount : MonsterAbilityComponent
{
	public override int ID
	{
		get
		{
			return 4012;
		}
	}

	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
		List<MonsterController> abilityTargetControllers = MonsterAbilityComponent.GetAbilityTargetControllers(actor, insideTeam, this.SkillTarget);
		foreach (MonsterController current in abilityTargetControllers)
		{
			this.AppendFeverGauge(current, true, actor);
		}
		// The base pre-check runs only after every target has been handled.
		base.PreCheckAbility(ability, actor, insideTeam);
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> abilityTargetControllers = MonsterAbilityComponent.GetAbilityTargetControllers(actor, insideTeam, this.SkillTarget);
		foreach (MonsterController current in abilityTargetControllers)
		{
			this.AppendFeverGauge(current, false, actor);
		}
	}

	private void AppendFeverGauge(MonsterController target, bool isAwake, MonsterController actor)
	{
		// Null or dead targets get nothing, and the push and pop are skipped too.
		if (target == null || target.IsDead())
		{
			return;
		}
		target.PushExecSkill(this);
		MonsterStatusAppendChargeFeverCount monsterStatusAppendChargeFeverCount = new MonsterStatusAppendChargeFeverCount();
		monsterStatusAppendChargeFeverCount.AppendChargeCount = this.Args1;
		target.ApplyCondition(actor, monsterStatusAppendChargeFeverCount, isAwake);
		target.PopExecSkill();
	}
}
