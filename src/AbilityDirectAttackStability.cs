/*
 * While the actor lives, deals exactly Args1 damage, regardless of the actor's attack, at the
 * selected target index. The range is 1 when SkillTarget is All, otherwise 0.
 */
using UnityEngine;

public class AbilityDirectAttackStability : MonsterAbilityComponent
{
	public override int ID
	{
		get
		{
			return 1011;
		}
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		if (actor.IsAlive())
		{
			eAttackRange attackRange = (eAttackRange)((this.SkillTarget != MonsterSkillComponent.eSkillTarget.All) ? 0 : 1);
			int targetIndex = insideTeam.Selecter.GetTargetIndex(actor);
			outsideTeam.PreDamage(this.Args1, targetIndex, attackRange, false);
			outsideTeam.Damage(targetIndex, attackRange);
		}
	}
}
