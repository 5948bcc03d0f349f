/*
 * Gives each living selected target a penetrate condition twice: in the pre-check with isAwake
 * true and on execution with isAwake false. The condition takes no value from the ability's
 * arguments.
 */
using UnityEngine;
using System.Collections.Generic;
internal class AbilityPenetration : MonsterAbilityComponent
{

	public AbilityPenetration()
	{
	}

	public override int ID
	{
		get { return 1003; }
	}

	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
		List<MonsterController> targetControllers = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);
		foreach (MonsterController mc in targetControllers)
		{
			Penetrate(mc, true, actor);
		}
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> targetControllers = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);
		foreach (MonsterController mc in targetControllers)
		{
			Penetrate(mc, false, actor);
		}
	}

	private void Penetrate(MonsterController mc, bool isAwake, MonsterController actor)
	{
		if (mc == null || mc.IsDead()) { return; }

		// Pushing this ability just before ApplyCondition and popping right after keeps the pair
		// balanced on the target.
		mc.PushExecSkill(this);
		var condition = new MonsterStatusPenetrate();
		// X%を参照する必要はない。
		mc.ApplyCondition(actor, condition, isAwake);
		mc.PopExecSkill();
	}
}
