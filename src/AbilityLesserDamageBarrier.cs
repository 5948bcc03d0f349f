/*
 * Grants a MonsterStatusLesserDamageBarrier condition to the ability's own targets.
 * PreCheckAbility applies it with isAwake true and ExecSkill with false, and neither calls the
 * base pre-check.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbilityLesserDamageBarrier : MonsterAbilityComponent
{
	public override int ID{ get{ return 2007; } }

	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
		List<MonsterController> list = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);

		foreach(MonsterController targetMc in list)
		{
			AppendBarrier(targetMc, actor, true);	
		}
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		List<MonsterController> list = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);

		foreach(MonsterController targetMc in list)
		{
			AppendBarrier(targetMc, actor, false);	
		}
	}

	private void AppendBarrier(MonsterController target, MonsterController actor, bool isAwake)
	{
		// Null and dead targets are skipped before any push, so no pop is left unmatched.
		if (target == null || target.IsDead())
		{
			return;
		}

		// The push and pop bracket ApplyCondition, and each push is matched by a pop.
		target.PushExecSkill(this);

		MonsterStatusLesserDamageBarrier info = new MonsterStatusLesserDamageBarrier();
		// Args1 is used unscaled as the barrier threshold, not as a percent.
		info.BarrierThreshold = Args1;
		target.ApplyCondition(actor, info, isAwake);

		target.PopExecSkill();
	}
}
