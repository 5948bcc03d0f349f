/*
 * Hits back with part of the damage the actor is currently receiving. Args1 percent of that damage
 * goes to the target the actor's team selector picks, or to the whole opposing team when
 * SkillTarget is All.
 */
using UnityEngine;

public class AbilityDirectAttackByReceivedDamage : MonsterAbilityComponent
{
	public override int ID{ get{ return 1016; } }
	public override void ExecSkill(Ability ability,MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		if(actor == null || actor.ReceivingDamage == null)
		{
			return;
		}
		int damage = actor.ReceivingDamage.RealDamage;

		// Args1 is a percent, so 400 received at Args1 50 gives 200 before rounding and
		// truncation.
		int ratioDamage = (int)Utility.RoundUp(damage * (Args1 * 0.01f),3);

		eAttackRange range = SkillTarget == MonsterSkillComponent.eSkillTarget.All ? eAttackRange.All : eAttackRange.Single;
		
		int target = insideTeam.Selecter.GetTargetIndex(actor);
		
		outsideTeam.PreDamage(ratioDamage, target, range, false);

		outsideTeam.Damage(target,range);
	}	
}
