/*
 * Forces a ball count on the ability's own targets through a MonsterStatusForceBallCount
 * condition. PreCheckAbility applies it with isAwake true and ExecSkill with false. Neither method
 * calls the base pre-check.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbilityForceBallCount : MonsterAbilityComponent
{
	public override int ID { get{ return 4026; } }

	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
		List<MonsterController> list = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);

		foreach(MonsterController targetMc in list)
		{
			ForceBall(targetMc, true, actor);
		}
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> list = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);

		foreach(MonsterController targetMc in list)
		{
			ForceBall(targetMc, false, actor);
		}
	}

	private void ForceBall(MonsterController target, bool isAwake, MonsterController actor)
	{
		// Null and dead targets are skipped before any push, so no pop is left unmatched.
		if (target == null || target.IsDead())
		{
			return;
		}

		target.PushExecSkill(this);

		MonsterStatusForceBallCount info = new MonsterStatusForceBallCount();
		// Args1 is the ball count itself, unscaled, unlike the percent-based abilities.
		info.BallCount = Args1;
		target.ApplyCondition(actor, info, isAwake);

		target.PopExecSkill();
	}
}
