/*
 * Grants a life steal condition to the ability's own targets, with a rate from Args1 and a factor
 * from Args2. PreCheckAbility applies it with isAwake true and ExecSkill with false, and neither
 * calls the base pre-check.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbilityLifeSteal : MonsterAbilityComponent 
{
	public override int ID{ get{ return 1006; } }

	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
		List<MonsterController> list = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);

		foreach(MonsterController targetMc in list)
		{
			AppendLifeSteal(targetMc, true, actor);
		}
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		List<MonsterController> list = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);

		foreach(MonsterController targetMc in list)
		{
			AppendLifeSteal(targetMc, false, actor);
		}
	}

	private void AppendLifeSteal(MonsterController mc, bool isAwake, MonsterController actor)
	{
		// Null and dead targets are skipped before any push, so no pop is left unmatched.
		if(mc == null || mc.IsDead())
		{
			return;
		}
		
		mc.PushExecSkill(this);
		
		MonsterStatusLifeSteal info = new MonsterStatusLifeSteal();
		// Both Args are percents: Args2 50 gives a factor of 0.5 and Args1 20 gives a rate of 0.2.
		info.Factor = Args2 * 0.01f;
		info.Rate = Args1 * 0.01f;
		mc.ApplyCondition(actor,info, isAwake);
		
		mc.PopExecSkill();		
	}
}
