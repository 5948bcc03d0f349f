/*
 * Stuns each living selected target by applying a stun condition on execution; the pre-check is
 * empty, so nothing is applied earlier.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbilityStun : MonsterAbilityComponent 
{
	public AbilityStun()
	{
	}

	public override int ID
	{
		get { return 4032; }
	}
	
	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
	}
	
	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> targetControllers = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);
		foreach (MonsterController mc in targetControllers)
		{
			Stun(actor, mc);
		}
	}
	
	private void Stun(MonsterController actor, MonsterController target)
	{
		if (target == null || target.IsDead()) { return; }
		
		target.PushExecSkill(this);
		var condition = new MonsterStatusStun();
		condition.IsStun = true;
		// The actor is passed as the condition's source, while the push/pop brackets the target.
		target.ApplyCondition(actor, condition, false);
		target.PopExecSkill();
	}

}
