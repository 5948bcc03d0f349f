/*
 * Deals exactly Args1 damage to each enemy in range as a non-penetrating single-target hit. The
 * value does not depend on the actor's attack, so it stays the same whatever the actor's stats
 * are.
 */
using System;
using System.Collections.Generic;
public class PlayerSkillDirectAttackStability : MonsterSkillComponent
{
	public override int ID
	{
		get
		{
			return 1004;
		}
	}

	public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> skillTargetControllers = MonsterSkillComponent.GetSkillTargetControllers(actor, this.SkillRange, insideTeam, outsideTeam, MonsterSkillComponent.eSkillTargetSide.Outside);
		foreach (MonsterController current in skillTargetControllers)
		{
			// Args1 is used directly as the damage amount, with no scaling or rounding.
			outsideTeam.PreDamage(this.Args1, current.GetTeamIndex(), eAttackRange.Single, false);
			outsideTeam.Damage(current.GetTeamIndex(), eAttackRange.Single);
			MonsterSkillComponent.ShowPlayerAttackEffect(actor, current);
		}
	}
}
