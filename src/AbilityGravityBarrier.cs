/*
 * Grants a gravity barrier condition with no parameters to the ability's own targets.
 * PreCheckAbility applies it with isAwake true and ExecSkill with false. Unlike most appliers
 * here, it also returns early when the actor is null.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbilityGravityBarrier : MonsterAbilityComponent
{
	public override int ID{ get{ return 2005; } }

	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
		List<MonsterController> list = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);
		
		foreach(MonsterController targetMc in list)
		{
			AppendGravityBarrier(actor, targetMc, true);
		}
	}
	
	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> list = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);

		foreach(MonsterController targetMc in list)
		{
			AppendGravityBarrier(actor, targetMc, false);
		}
	}

	private void AppendGravityBarrier(MonsterController actor, MonsterController target, bool isAwake)
	{
		// The actor is passed to ApplyCondition, so a null actor skips the target along with null
		// or dead ones.
		if(actor == null || target == null || target.IsDead())
		{
			return;
		}

		// The push and pop bracket ApplyCondition, and each push is matched by a pop.
		target.PushExecSkill(this);

		MonsterStatusGravityBarrier info = new MonsterStatusGravityBarrier();
		target.ApplyCondition(actor, info, isAwake);

		target.PopExecSkill();
	}
}
