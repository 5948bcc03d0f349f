/*
 * Raises max HP through a MonsterStatusMaxHp condition with a factor of Args1 percent.
 * PreCheckAbility and ExecSkill call the same helper, which passes isAwake true in both cases. The
 * pre-check then runs the base pre-check.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbilityMaxHpUp : MonsterAbilityComponent
{
	public override int ID{ get{ return 2001; } }
	
	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
		List<MonsterController> list = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);
		
		foreach(MonsterController targetMc in list)
		{
			AppendMaxHp(actor, targetMc);
		}
		
		base.PreCheckAbility(ability, actor, insideTeam);
	}

	public override void ExecSkill(Ability ability,MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		List<MonsterController> list = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);

		foreach(MonsterController targetMc in list)
		{
			AppendMaxHp(actor, targetMc);
		}
	}

	private void AppendMaxHp(MonsterController actor, MonsterController target)
	{
		// Only null is skipped here, so dead targets still receive the condition.
		if(target == null)
		{
			return;
		}
		target.PushExecSkill(this);

		MonsterStatusMaxHp info = new MonsterStatusMaxHp();
		// Args1 of 15 gives a factor of 0.15.
		info.Factor = Args1 * 0.01f;
		target.ApplyCondition(actor, info, true);

		target.PopExecSkill();
	}
}
