/*
 * Applies an append-ball-count status carrying Args1 to each living ability target: once at
 * pre-check with isAwake true, and again at execution with isAwake false. Each target gets this
 * component through PushExecSkill before ApplyCondition and PopExecSkill after, so the status is
 * applied while the skill is pushed on that target.
 */
using System.Collections.Generic;

public class AbilityAppendBallCount : MonsterAbilityComponent
{
	public override int ID
	{
		get
		{
			return 4008;
		}
	}

	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
		List<MonsterController> abilityTargetControllers = MonsterAbilityComponent.GetAbilityTargetControllers(actor, insideTeam, this.SkillTarget);
		foreach (MonsterController current in abilityTargetControllers)
		{
			this.AppendBall(current, true, actor);
		}
		// The base pre-check runs after the targets are handled.
		base.PreCheckAbility(ability, actor, insideTeam);
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> abilityTargetControllers = MonsterAbilityComponent.GetAbilityTargetControllers(actor, insideTeam, this.SkillTarget);
		foreach (MonsterController current in abilityTargetControllers)
		{
			this.AppendBall(current, false, actor);
		}
	}

	private void AppendBall(MonsterController target, bool isAwake, MonsterController actor)
	{
		// Null and dead targets are skipped.
		if (target == null || target.IsDead())
		{
			return;
		}
		MonsterStatusAppendBallCount monsterStatusAppendBallCount = new MonsterStatusAppendBallCount();
		monsterStatusAppendBallCount.AppendBallCount = this.Args1;
		target.PushExecSkill(this);
		target.ApplyCondition(actor, monsterStatusAppendBallCount, isAwake);
		target.PopExecSkill();
	}
}
