/*
 * While the actor lives, deals Args1 percent of its effective attack at the target index its
 * team's Selecter picks. The attack range is 1 when SkillTarget is All, otherwise 0.
 */
using UnityEngine;

public class AbilityDirectAttackPer : MonsterAbilityComponent
{
	public override int ID
	{
		get
		{
			return 1009;
		}
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		if (actor.IsAlive())
		{
			int num = (int)Utility.RoundUp(actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor, 3);
			// Attack 200 with a factor of 1.5 rounds to 300, and Args1 50 then gives 150 damage.
			int num2 = (int)Utility.RoundUp((float)num * ((float)this.Args1 * 0.01f), 3);
			eAttackRange attackRange = (eAttackRange)((this.SkillTarget != MonsterSkillComponent.eSkillTarget.All) ? 0 : 1);
			int targetIndex = insideTeam.Selecter.GetTargetIndex(actor);
			// PreDamage receives the amount first, then Damage runs with the same index and range;
			// keep this order.
			outsideTeam.PreDamage(num2, targetIndex, attackRange, false);
			outsideTeam.Damage(targetIndex, attackRange);
		}
	}
}
