/*
 * Player skill that gives every living monster on the actor's side within SkillRange a
 * MonsterStatusSuperShield, with this skill pushed on the target during ApplyCondition.
 */
using System.Collections.Generic;
using UnityEngine;


public class PlayerSkillSuperShield : MonsterSkillComponent
{
	public override int ID { get { return 2008; } }
	
	public override void ExecSkill(
		MonsterSkillBase skillInfo,
		MonsterController actor,
		MonsterTeamController insideTeam,
		MonsterTeamController outsideTeam)
	{
		List<MonsterController> mcList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
		foreach (MonsterController mc in mcList) {
			ReduceDamage(mc, actor);
		}
	}

	private void ReduceDamage(MonsterController mc, MonsterController actor)
	{
		if( mc != null && mc.IsAlive()) {
			mc.PushExecSkill(this);
			MonsterStatusSuperShield status = new MonsterStatusSuperShield();
			// Args1 is a percentage, so 40 becomes a Factor of 0.4.
			status.Factor = (Args1 * 0.01f);
			mc.ApplyCondition(actor, status);
			mc.PopExecSkill();
		}
	}
}
