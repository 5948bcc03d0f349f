/*
 * Deals exactly Args1 damage to each enemy in range as a penetrating single-target hit. The
 * actor's attack and factors are not used.
 */
using System;
using System.Collections.Generic;
public class PlayerSkillPenetrateDirectAttackStability : MonsterSkillComponent
{
	public override int ID
	{
		get
		{
			return 1005;
		}
	}

	public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> skillTargetControllers = MonsterSkillComponent.GetSkillTargetControllers(actor, this.SkillRange, insideTeam, outsideTeam, MonsterSkillComponent.eSkillTargetSide.Outside);
		foreach (MonsterController current in skillTargetControllers)
		{
			// The flat Args1 is passed unscaled, and penetration is always on.
			outsideTeam.PreDamage(this.Args1, current.GetTeamIndex(), eAttackRange.Single, true);
			outsideTeam.Damage(current.GetTeamIndex(), eAttackRange.Single);
			MonsterSkillComponent.ShowPlayerAttackEffect(actor, current);
		}
	}
}
