/*
 * Removes Args1 percent of each target's current HP from the opposing team, hitting every member
 * for All or else the actor's selected target. A target with a gravity barrier takes 1 instead.
 */
using UnityEngine;

public class AbilityGravity : MonsterAbilityComponent
{
	public override int ID{ get{ return 1017; } }
	public override void ExecSkill(Ability ability,MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		if(actor == null || actor.IsDead())
		{
			return;
		}
		if(SkillTarget == MonsterSkillComponent.eSkillTarget.All)
		{
			foreach(MonsterController mc in outsideTeam.GetControllers())
			{
				Gravity(mc,outsideTeam);
			}
		}
		else
		{
			// The index comes from the actor's own team selector, but the controller is fetched
			// from the opposing team.
			int targetIndex = insideTeam.Selecter.GetTargetIndex(actor);
			MonsterController mc = outsideTeam.GetController(targetIndex);
			Gravity(mc,outsideTeam);
		}
	}
	private void Gravity(MonsterController target, MonsterTeamController outsideTeam)
	{
		if(target == null || target.IsDead())
		{
			return;
		}
		// Based on current runtime HP, so HP 800 at Args1 25 gives 200.
		int damage = (int)Utility.RoundUp(target.Status.RuntimeStatus.HP * (Args1 * 0.01f),3);

		if (target.StatusFactor.GravityBarrier == true)
		{
			damage = 1;
		}

		outsideTeam.PreDamage(damage,target.GetTeamIndex(),eAttackRange.Single, true);
		outsideTeam.Damage(target.GetTeamIndex(),eAttackRange.Single);
	}
}
