/*
 * Player skill that applies a MonsterStatusStun with IsStun set to every living monster on the
 * actor's own side within SkillRange, skipping null or dead ones.
 */
using System.Collections.Generic;
using UnityEngine;


public class PlayerSkillStun : MonsterSkillComponent
{
	public override int ID { get { return 4001; } }

	public override void ExecSkill(
		MonsterSkillBase skillInfo,
		MonsterController actor,
		MonsterTeamController insideTeam,
		MonsterTeamController outsideTeam)
	{
		List<MonsterController> mcList = GetSkillTargetControllers(actor,  SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
		foreach (MonsterController mc in mcList) {
			Stun(actor, mc);
		}
	}

	private void Stun(MonsterController actor, MonsterController mc)
    {
		if (mc == null || mc.IsDead()) {
			return;
		}
        
        // The skill stays pushed on the target only around ApplyCondition, and each Push here is
        // paired with a Pop.
        mc.PushExecSkill(this);
        MonsterStatusStun status = new MonsterStatusStun();
        status.IsStun = true;
        mc.ApplyCondition(actor, status);
        mc.PopExecSkill();
	}
}
