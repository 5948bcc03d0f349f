/*
 * While the actor is alive, deals a fixed Args1 damage, not scaled by attack, to the selected
 * target or to the whole opposing team for All.
 */
using UnityEngine;

public class AbilityPenetrateDirectAttackStability : MonsterAbilityComponent
{
	public override int ID{ get{ return 1012; } }
	public override void ExecSkill(Ability ability,MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		if(actor.IsAlive())
		{
			eAttackRange range = SkillTarget == MonsterSkillComponent.eSkillTarget.All ? eAttackRange.All : eAttackRange.Single;
	
			int target = insideTeam.Selecter.GetTargetIndex(actor);
			
			// The fourth argument is true here, as in the gravity hits, unlike the attack-scaled
			// abilities.
			outsideTeam.PreDamage(Args1, target, range, true);
	
			outsideTeam.Damage(target,range);
		}
	}	
}
