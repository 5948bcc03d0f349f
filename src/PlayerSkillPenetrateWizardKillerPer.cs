/*
 * Player skill that deals percentage damage to each enemy in SkillRange, with a larger share
 * against Wizard-tribe targets. Each hit is queued with PreDamage, resolved by Damage, then shown
 * with the attack effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class PlayerSkillPenetrateWizardKillerPer : MonsterSkillComponent
{
	public override int ID { get { return 1017; } }
	
	public override void ExecSkill(
		MonsterSkillBase skillInfo,
		MonsterController actor,
		MonsterTeamController insideTeam,
		MonsterTeamController outsideTeam)
	{
		List<MonsterController> mcList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside);
		foreach (MonsterController mc in mcList) {
			int atk = (int)Utility.RoundUp(actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor, 3);
			// Args1 and Args2 are percentages of the actor's attack times its attack factor; Args1
			// 50 and Args2 30 make a Wizard take 80% of it.
			int dmg =(int)Utility.RoundUp(atk * (Args1 * 0.01f), 3);
			if (mc.Status.Tribe.Tribe == eMonsterTribe.Wizard ) {
				dmg += (int)Utility.RoundUp(atk * (Args2 * 0.01f), 3);
			}
			// The true last argument is the only difference from PlayerSkillWizardKillerPer's
			// per-target flow.
			outsideTeam.PreDamage(dmg, mc.GetTeamIndex(), eAttackRange.Single, true);
			outsideTeam.Damage(mc.GetTeamIndex(), eAttackRange.Single);
            MonsterSkillComponent.ShowPlayerAttackEffect(actor, mc);

        }
	}
}
