/*
 * Player skill that gives each living monster on the actor's own side within SkillRange a new
 * MonsterStatusWhole through ApplyCondition, with the actor as source. Each ApplyCondition call is
 * bracketed by pushing this skill onto the target and popping it after; null or dead targets are
 * skipped.
 */
using System.Collections.Generic;
using UnityEngine;


public class PlayerSkillAppendWhole : MonsterSkillComponent
{
	public override int ID { get { return 4032; } }
	
	public override void ExecSkill(
		MonsterSkillBase skillInfo,
		MonsterController actor,
		MonsterTeamController insideTeam,
		MonsterTeamController outsideTeam)
	{
		List<MonsterController> mcList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
		foreach (MonsterController mc in mcList) {
			AppendWhole(mc, actor);
		}
	}

	private void AppendWhole(MonsterController mc, MonsterController actor)
	{
		if (mc != null && mc.IsAlive()) {
            mc.PushExecSkill(this);
            MonsterStatusWhole status = new MonsterStatusWhole();
            mc.ApplyCondition(actor, status);
            mc.PopExecSkill();
		}
	}
}
