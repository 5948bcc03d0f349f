/*
 * Applies a fever-time extension condition to the ability's own targets. PreCheckAbility applies
 * it with isAwake true and then runs the base pre-check. ExecSkill applies it with isAwake false.
 * Args1 is passed unscaled as the extension.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbilityExtendFeverTime : MonsterAbilityComponent
{
	public override int ID { get{ return 4013; } }

	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
		List<MonsterController> list = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);

		foreach(MonsterController targetMc in list)
		{
			ExtendFeverTime(targetMc, true, actor);
		}

		// The base pre-check runs only after every target has received the condition.
		base.PreCheckAbility(ability, actor, insideTeam);	
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> list = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);
		
		foreach(MonsterController targetMc in list)
		{
			ExtendFeverTime(targetMc, false, actor);
		}
	}

	private void ExtendFeverTime(MonsterController mc, bool isAwake, MonsterController actor)
	{
		// Null and dead targets are skipped, so the list from GetAbilityTargetControllers needs no
		// filtering beforehand.
		if(mc == null || mc.IsDead())
		{
			return;
		}
		
		// The push and pop bracket ApplyCondition, and each push is matched by a pop.
		mc.PushExecSkill(this);
		
		MonsterStatusFeverTime info = new MonsterStatusFeverTime();
		info.ExtendTime = Args1;
		mc.ApplyCondition(actor, info, isAwake);
		
		mc.PopExecSkill();	
	}
}
