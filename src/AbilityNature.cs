/*
 * Applies a MonsterStatusNature condition with a factor of Args1 percent to the ability's own
 * targets. PreCheckAbility applies it with isAwake true and then runs the base pre-check;
 * ExecSkill applies it with isAwake false.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbilityNature : MonsterAbilityComponent
{
	public override int ID{ get{ return 3002; } }
	public override void PreCheckAbility(Ability ability,MonsterController actor, MonsterTeamController insideTeam)
	{
		List<MonsterController> list = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);
		
		foreach(MonsterController targetMc in list)
		{
			AppendNature(targetMc, true, actor);
		}
		
		base.PreCheckAbility(ability, actor, insideTeam);
	}
	public override void ExecSkill(Ability ability,MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		List<MonsterController> list = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);

		foreach(MonsterController targetMc in list)
		{
			AppendNature(targetMc, false, actor);
		}
	}

	private void AppendNature(MonsterController mc, bool isAwake, MonsterController actor)
	{
		// Null and dead targets are skipped before any push, so no pop is left unmatched.
		if(mc == null || mc.IsDead())
		{
			return;
		}
		
		// The push and pop bracket ApplyCondition, and each push is matched by a pop.
		mc.PushExecSkill(this);
		
		MonsterStatusNature info = new MonsterStatusNature();
		// Args1 of 10 gives a factor of 0.1.
		info.Factor = Args1 * 0.01f;
		mc.ApplyCondition(actor, info, isAwake);
		
		mc.PopExecSkill();
	}
}
