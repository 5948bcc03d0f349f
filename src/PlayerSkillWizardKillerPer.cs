/*
 * Player skill that damages each enemy in SkillRange by Args1 percent of the actor's attack times
 * its attack factor, adding Args2 percent more against Wizard-tribe targets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class PlayerSkillWizardKillerPer : MonsterSkillComponent
{
	public override int ID { get { return 1016; } }
	
	public override void ExecSkill(
		MonsterSkillBase skillInfo,
		MonsterController actor,
		MonsterTeamController insideTeam,
		MonsterTeamController outsideTeam)
	{
		List<MonsterController> mcList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside);
		foreach (MonsterController mc in mcList) {
			int atk = (int)Utility.RoundUp(actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor, 3);
			int dmg = (int)Utility.RoundUp(atk * (Args1 * 0.01f), 3);
			// For example, Args1 50 and Args2 30 mean a Wizard takes 80% of the factored attack
			// and other targets take 50%.
			if (mc.Status.Tribe.Tribe == eMonsterTribe.Wizard ) {
				dmg += (int)Utility.RoundUp(atk * (Args2 * 0.01f), 3);
			}
			outsideTeam.PreDamage(dmg, mc.GetTeamIndex(), eAttackRange.Single, false);
			outsideTeam.Damage(mc.GetTeamIndex(), eAttackRange.Single);
            MonsterSkillComponent.ShowPlayerAttackEffect(actor, mc);
        }
	}
}
