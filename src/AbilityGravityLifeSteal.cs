/*
 * Applies the same percent-of-current-HP gravity hit as AbilityGravity, then heals the actor by
 * Args2 percent of the total. Gravity returns a per-target figure that is recomputed with defence
 * and shield factors, and ExecSkill sums these into the heal.
 */
using UnityEngine;

public class AbilityGravityLifeSteal : MonsterAbilityComponent
{
	public override int ID{ get{ return 1018; } }
	public override void ExecSkill(Ability ability,MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		if(actor == null || actor.IsDead())
		{
			return;
		}

		int damage = 0;

		if(SkillTarget == MonsterSkillComponent.eSkillTarget.All)
		{
			foreach(MonsterController mc in outsideTeam.GetControllers())
			{
				damage += Gravity(mc,outsideTeam);
			}
		}
		else
		{
			int targetIndex = insideTeam.Selecter.GetTargetIndex(actor);
			MonsterController mc = outsideTeam.GetController(targetIndex);
			damage += Gravity(mc,outsideTeam);
		}

		// Two targets returning 120 and 80 sum to 200, and Args2 50 then heals 100; a total of
		// zero or less skips the heal.
		int healValue = (int)Utility.RoundUp(damage * (Args2 * 0.01f),3);
		if (healValue > 0)
		{
			// Healing is a negative PreDamage with the Heal effect type, followed by Damage to
			// apply it.
			actor.PreDamage(-healValue, DamageEffectController.eDamageEffectType.Heal);
			actor.Damage();
		}
	}
	private int Gravity(MonsterController target, MonsterTeamController outsideTeam)
	{
		if(target == null || target.IsDead())
		{
			// Null or dead targets add 0 to the sum.
			return 0;
		}
		int damage = (int)Utility.RoundUp(target.Status.RuntimeStatus.HP * (Args1 * 0.01f),3);

		if (target.StatusFactor.GravityBarrier == true)
		{
			damage = 1;
		}

		outsideTeam.PreDamage(damage,target.GetTeamIndex(),eAttackRange.Single, true);
		outsideTeam.Damage(target.GetTeamIndex(),eAttackRange.Single);

		// The returned value is recomputed with Utility.CalculateDamage and the shield factors,
		// not read back from the hit; a barrier's damage of 1 goes through the same formula.
		int realDamage = Utility.CalculateDamage(damage , target.Status.RuntimeStatus.Defence , target.StatusFactor.DefenseFactor, true);
		realDamage = (int)Utility.RoundUp(realDamage * target.StatusFactor.ShieldFactor * target.StatusFactor.SuperShieldFactor, 3);

		return realDamage;
	}
}
