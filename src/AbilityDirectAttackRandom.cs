/*
 * Deals attack-based damage to the actor's chosen opponent, or to every living opposing monster
 * for All. The actor's attack is computed once from its runtime attack times its attack factor.
 * Each target then rolls its own percent multiplier between Args1 and Args2.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbilityDirectAttackRandom : MonsterAbilityComponent
{
	public override int ID{ get{ return 1015; } }
	public override void ExecSkill(Ability ability,MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		if(actor.IsDead())
		{
			return;
		}
		int attack = (int)Utility.RoundUp(actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor,3);

		List<MonsterController> list = new List<MonsterController>();
		
		if(SkillTarget == MonsterSkillComponent.eSkillTarget.All)
		{
			foreach(MonsterController mc in outsideTeam.GetControllers())
			{
				if(mc != null && mc.IsAlive())
				{
					list.Add(mc);
				}
			}
		}
		else
		{
			list.Add(MonsterSkillComponent.GetOutsideTargetController(actor,insideTeam,outsideTeam));
		}
		
		foreach(MonsterController mc in list)
		{
			// The integer Range excludes its upper bound, so the +1 lets Args2 itself be drawn;
			// with attack 100, Args1 80 and Args2 120, each hit is 80 to 120.
			float ratio = UnityEngine.Random.Range(Args1,Args2 + 1);
			int damage = (int)Utility.RoundUp(attack * (ratio * 0.01f),3);
			
			// PreDamage is called before Damage for every target, both on that target's team index
			// with Single range.
			outsideTeam.PreDamage(damage,mc.GetTeamIndex(),eAttackRange.Single, false);			
			
			outsideTeam.Damage(mc.GetTeamIndex(),eAttackRange.Single);
		}
	}	
}
