/*
 * Computes damage the same way as the per-cent direct attack: Args1 percent of the rounded Attack
 * times AttackFactor. The difference is that it passes true as PreDamage's final argument.
 */
using UnityEngine;

public class AbilityPenetrateDirectAttackPer : MonsterAbilityComponent
{
	public override int ID
	{
		get
		{
			return 1010;
		}
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		if (actor.IsAlive())
		{
			int num = (int)Utility.RoundUp(actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor, 3);
			// Attack 120 with a factor of 1.0 and Args1 150 gives 180 damage.
			int num2 = (int)Utility.RoundUp((float)num * ((float)this.Args1 * 0.01f), 3);
			eAttackRange attackRange = (eAttackRange)((this.SkillTarget != MonsterSkillComponent.eSkillTarget.All) ? 0 : 1);
			int targetIndex = insideTeam.Selecter.GetTargetIndex(actor);
			outsideTeam.PreDamage(num2, targetIndex, attackRange, true);
			outsideTeam.Damage(targetIndex, attackRange);
		}
	}
}
