/*
 * In ExecSkill, each living target of the ability may get two conditions. With a chance of Args1
 * percent it receives a multi-attack of Args2 hits and a power-up of Args3 percent.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbilityMultiAttack : MonsterAbilityComponent
{
	public override int ID{ get{ return 1005; } }

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> list = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);
		
		foreach(MonsterController targetMc in list)
		{
			AppendMultiAttack(targetMc, false, actor);	
		}
	}

	private void AppendMultiAttack(MonsterController mc, bool isAwake, MonsterController actor)
	{
		if(mc == null || mc.IsDead())
		{
			return;
		}
		
		// One roll per target covers both conditions, so they are granted together or not at all;
		// Args1 of 40 passes on 40 of the 100 values 0 to 99.
		if(UnityEngine.Random.Range(0, 100) < Args1)
		{
			mc.PushExecSkill(this);
			
			MonsterStatusMultiAttack info = new MonsterStatusMultiAttack();
			info.MultiAttackCount = Args2;
			mc.ApplyCondition(actor, info, isAwake);
			
			mc.PopExecSkill();
			
			// Each condition gets its own push and pop pair around ApplyCondition.
			mc.PushExecSkill(this);
			
			MonsterStatusPowerup powerup = new MonsterStatusPowerup();
			powerup.Factor = Args3 * 0.01f;
			mc.ApplyCondition(actor, powerup, isAwake);
			
			mc.PopExecSkill();
		}

	}
}
