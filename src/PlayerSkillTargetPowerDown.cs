/*
 * Player skill that applies a MonsterStatusPowerup to each living enemy within SkillRange and then
 * plays the player attack effect on it.
 */
using System.Collections.Generic;
using UnityEngine;


public class PlayerSkillTargetPowerDown : MonsterSkillComponent
{
	public override int ID { get { return 4006; } }

	public override void ExecSkill(
        MonsterSkillBase skillInfo,
        MonsterController actor,
		MonsterTeamController insideTeam,
        MonsterTeamController outsideTeam)
	{
		List<MonsterController> mcList = GetSkillTargetControllers(actor, SkillRange,
            insideTeam, outsideTeam,eSkillTargetSide.Outside);
		foreach (MonsterController mc in mcList) {
			PowerDown(actor, mc);
		}
	}

	private void PowerDown(MonsterController actor, MonsterController mc)
	{
		if( mc != null && mc.IsAlive()) {
			mc.PushExecSkill(this);
			MonsterStatusPowerup status = new MonsterStatusPowerup();
			// Args1 -30 gives a Factor of -0.3 and 20 gives 0.2; Args1 is the only input that
			// configures the status.
			status.Factor = (Args1 * 0.01f);
			mc.ApplyCondition(actor, status);
			mc.PopExecSkill();
            MonsterSkillComponent.ShowPlayerAttackEffect(actor, mc);
        }
	}
}
