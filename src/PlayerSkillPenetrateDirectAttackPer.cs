/*
 * Deals a percentage of the actor's effective attack to each enemy in range, as a penetrating
 * single-target hit. The amount is computed once, so every target takes the same value.
 */
using System;
using System.Collections.Generic;
public class PlayerSkillPenetrateDirectAttackPer : MonsterSkillComponent
{
	public override int ID
	{
		get
		{
			return 1003;
		}
	}

	public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		int p = (int)Utility.RoundUp((float)actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor, 3);
		// Example: attack 1000, factor 1.2 and Args1 150 give roughly 1200 × 1.5 = 1800.
		int num = (int)Utility.RoundUp((float)p * ((float)this.Args1 * 0.01f), 3);
		List<MonsterController> skillTargetControllers = MonsterSkillComponent.GetSkillTargetControllers(actor, this.SkillRange, insideTeam, outsideTeam, MonsterSkillComponent.eSkillTargetSide.Outside);
		foreach (MonsterController current in skillTargetControllers)
		{
			// The true argument makes every hit from this skill penetrate.
			outsideTeam.PreDamage(num, current.GetTeamIndex(), eAttackRange.Single, true);
			outsideTeam.Damage(current.GetTeamIndex(), eAttackRange.Single);
			MonsterSkillComponent.ShowPlayerAttackEffect(actor, current);
		}
	}
}
