/*
 * Deals damage equal to a percentage of each enemy's own current HP. The hits always penetrate. An
 * enemy with GravityBarrier set takes exactly 1 instead.
 */
using System;
using System.Collections.Generic;
public class PlayerSkillGravity : MonsterSkillComponent
{
	public override int ID
	{
		get
		{
			return 1006;
		}
	}

	public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> skillTargetControllers = MonsterSkillComponent.GetSkillTargetControllers(actor, this.SkillRange, insideTeam, outsideTeam, MonsterSkillComponent.eSkillTargetSide.Outside);
		foreach (MonsterController current in skillTargetControllers)
		{
			// The amount uses the target's runtime HP, not the actor's attack. Example: HP 3000
			// and Args1 50 give roughly 1500.
			int p = (int)Utility.RoundUp((float)current.Status.RuntimeStatus.HP * ((float)this.Args1 * 0.01f), 3);
			// With the barrier set, the damage is forced to 1 whatever the percentage works out
			// to.
			if (current.StatusFactor.GravityBarrier)
			{
				p = 1;
			}
			outsideTeam.PreDamage(p, current.GetTeamIndex(), eAttackRange.Single, true);
			outsideTeam.Damage(current.GetTeamIndex(), eAttackRange.Single);
			MonsterSkillComponent.ShowPlayerAttackEffect(actor, current);
		}
	}
}
