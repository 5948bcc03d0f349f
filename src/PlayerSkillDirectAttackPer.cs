/*
 * Deals a percentage of the actor's effective attack (attack × AttackFactor) to each enemy in
 * range as a non-penetrating single-target hit. The amount is computed once before the loop, so
 * every target takes the same value.
 */
using System;
using System.Collections.Generic;
public class PlayerSkillDirectAttackPer : MonsterSkillComponent
{
	public override int ID
	{
		get
		{
			return 1002;
		}
	}

	public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		int p = (int)Utility.RoundUp((float)actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor, 3);
		// Args1 is a percent. Example: attack 800, factor 1.5 and Args1 150 give roughly 1200 ×
		// 1.5 = 1800.
		int num = (int)Utility.RoundUp((float)p * ((float)this.Args1 * 0.01f), 3);
		List<MonsterController> skillTargetControllers = MonsterSkillComponent.GetSkillTargetControllers(actor, this.SkillRange, insideTeam, outsideTeam, MonsterSkillComponent.eSkillTargetSide.Outside);
		foreach (MonsterController current in skillTargetControllers)
		{
			// The false argument makes this hit non-penetrating.
			outsideTeam.PreDamage(num, current.GetTeamIndex(), eAttackRange.Single, false);
			outsideTeam.Damage(current.GetTeamIndex(), eAttackRange.Single);
			MonsterSkillComponent.ShowPlayerAttackEffect(actor, current);
		}
	}
}
