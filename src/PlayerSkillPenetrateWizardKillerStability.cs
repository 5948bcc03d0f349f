/*
 * Player skill that deals flat damage to each enemy in SkillRange: Args1 to every target plus
 * Args2 extra against Wizards, so 100 and 50 give a Wizard 150. Each hit is queued with PreDamage
 * with true as its last argument, resolved by Damage, then shown with the attack effect.
 */
using System.Collections.Generic;
using UnityEngine;


public class PlayerSkillPenetrateWizardKillerStability : MonsterSkillComponent
{
	public override int ID { get { return 1019; } }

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
			outsideTeam.PreDamage(dmg, mc.GetTeamIndex(), eAttackRange.Single, true);
			outsideTeam.Damage(mc.GetTeamIndex(), eAttackRange.Single);
            MonsterSkillComponent.ShowPlayerAttackEffect(actor, mc);
        }
	}
}
