/*
 * With a chance of Args1 percent, damages the actor's own targets by Args2 percent of the actor's
 * attack. The damage is cut so that it does not take a target below 1 HP.
 */
using UnityEngine;
using System.Collections.Generic;


internal class AbilityFriendlyFire : MonsterAbilityComponent 
{
	public override int ID{ get{ return 1000; } }
	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		// Range(0, 100) yields 0 to 99, so Args1 of 25 passes on 25 of the 100 values, and Args1
		// of 100 or more always passes.
		if (UnityEngine.Random.Range(0, 100) >= Args1)
		{
			return;
		}

		List<MonsterController> list = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);

		foreach(MonsterController targetMc in list)
		{
			if(targetMc == null || targetMc.IsDead())
				continue;

			int attack = (int)Utility.RoundUp(actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor, 3);
			int damageValue = (int)Utility.RoundUp(attack * (Args2 * 0.01f), 3);

			int check = targetMc.Status.RuntimeStatus.HP - damageValue;
			// The cap keeps HP minus damage at 1: with HP 10 and damage 15, check is -5 and the
			// damage becomes 15 + (-6) = 9.
			damageValue = check <= 0 ? (damageValue + (check - 1)) : damageValue;

			if(targetMc.Status.RuntimeStatus.HP <= 1 && damageValue == 0) // HP가 1이하인 경우 대미지가 최소 1이상 적용되지 않도록.
			{
				continue;	
			}

			insideTeam.PreDamage(damageValue, targetMc.GetTeamIndex(), eAttackRange.Single, false);
			insideTeam.Damage(targetMc.GetTeamIndex(), eAttackRange.Single);
		}
	}
}
