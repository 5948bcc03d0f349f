/*
 * Player skill that deals flat damage to each enemy in SkillRange: Args1 to every target and Args1
 * + Args2 to Wizards, so 100 and 50 give a Wizard 150. Each hit is queued on the enemy team with
 * false as PreDamage's last argument, resolved with Damage, then shown with the attack effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class PlayerSkillWizardKillerStability : MonsterSkillComponent
{
	public override int ID { get { return 1018; } }
	
	public override void ExecSkill(
		MonsterSkillBase skillInfo,
		MonsterController actor,
		MonsterTeamController insideTeam,
		MonsterTeamController outsideTeam)
	{
		List<MonsterController> mcList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside);
		foreach (MonsterController mc in mcList) {
			int dmg = Args1;
			if (mc.Status.Tribe.Tribe == eMonsterTribe.Wizard ) {
				dmg += Args2;
			}
			outsideTeam.PreDamage(dmg, mc.GetTeamIndex(), eAttackRange.Single, false);
			outsideTeam.Damage(mc.GetTeamIndex(), eAttackRange.Single);
            MonsterSkillComponent.ShowPlayerAttackEffect(actor, mc);
        }
	}
}
