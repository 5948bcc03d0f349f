/*
 * Deals a percentage of the actor's attack to each enemy in range. Targets of the Eat tribe take
 * an extra Args2 percent. The hits are single-target and non-penetrating.
 */
using System;
using System.Collections.Generic;
public class PlayerSkillEatKillerPer : MonsterSkillComponent
{
	public override int ID
	{
		get
		{
			return 1036;
		}
	}

	public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> skillTargetControllers = MonsterSkillComponent.GetSkillTargetControllers(actor, this.SkillRange, insideTeam, outsideTeam, MonsterSkillComponent.eSkillTargetSide.Outside);
		foreach (MonsterController current in skillTargetControllers)
		{
			// The values are recomputed for each target, using the actor's stats as they are at
			// that point in the loop.
			int p = (int)Utility.RoundUp((float)actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor, 3);
			int num = (int)Utility.RoundUp((float)p * ((float)this.Args1 * 0.01f), 3);
			if (current.Status.Tribe.Tribe == eMonsterTribe.Eat)
			{
				// The bonus is rounded on its own. Example: attack 1000, Args1 100 and Args2 50
				// give 1500 against an Eat target and 1000 against any other.
				num += (int)Utility.RoundUp((float)p * ((float)this.Args2 * 0.01f), 3);
			}
			outsideTeam.PreDamage(num, current.GetTeamIndex(), eAttackRange.Single, false);
			outsideTeam.Damage(current.GetTeamIndex(), eAttackRange.Single);
			MonsterSkillComponent.ShowPlayerAttackEffect(actor, current);
		}
	}
}
