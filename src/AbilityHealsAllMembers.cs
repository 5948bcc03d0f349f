/*
 * Grants a MonsterStatusHealsAllMembers condition with no parameters to the ability's own targets.
 * PreCheckAbility applies it with isAwake true and ExecSkill with false, and neither calls the
 * base pre-check.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbilityHealsAllMembers : MonsterAbilityComponent
{
	public override int ID{ get{ return 4024; } }

	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
		List<MonsterController> list = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);
		
		foreach(MonsterController targetMc in list)
		{
			HealsAllMembers(targetMc, true, actor);	
		}
	}
	
	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> list = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);
		
		foreach(MonsterController targetMc in list)
		{
			HealsAllMembers(targetMc, false, actor);	
		}
	}
	
	private void HealsAllMembers(MonsterController target, bool isAwake, MonsterController actor)
	{
		// Null and dead targets are skipped before any push, so no pop is left unmatched.
		if (target == null || target.IsDead())
		{
			return;
		}
		
		// The push and pop bracket ApplyCondition, and each push is matched by a pop.
		target.PushExecSkill(this);
		
		MonsterStatusHealsAllMembers info = new MonsterStatusHealsAllMembers();
		target.ApplyCondition(actor, info, isAwake);
		
		target.PopExecSkill();
	}
}
