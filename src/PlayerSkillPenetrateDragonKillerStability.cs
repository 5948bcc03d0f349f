/*
 * Deals flat Args1 damage to each enemy in range as a penetrating hit. Dragon-tribe targets take
 * Args2 more. The actor's attack is not used.
 */
using System;
using System.Collections.Generic;
public class PlayerSkillPenetrateDragonKillerStability : MonsterSkillComponent
{
	public override int ID
	{
		get
		{
			return 1023;
		}
	}

	public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> skillTargetControllers = MonsterSkillComponent.GetSkillTargetControllers(actor, this.SkillRange, insideTeam, outsideTeam, MonsterSkillComponent.eSkillTargetSide.Outside);
		foreach (MonsterController current in skillTargetControllers)
		{
			// Example: Args1 300 and Args2 200 give 500 to a Dragon target and 300 to any other
			// target.
			int num = this.Args1;
			if (current.Status.Tribe.Tribe == eMonsterTribe.Dragon)
			{
				num += this.Args2;
			}
			// Penetration is always on for this skill.
			outsideTeam.PreDamage(num, current.GetTeamIndex(), eAttackRange.Single, true);
			outsideTeam.Damage(current.GetTeamIndex(), eAttackRange.Single);
			MonsterSkillComponent.ShowPlayerAttackEffect(actor, current);
		}
	}
}
