/*
 * Shields each living selected target with a factor of (100 - Args1)% compounded once for every
 * inside-team monster whose tribe value equals Args2. The count is recomputed in both the
 * pre-check (isAwake true) and execution (isAwake false) and is shared by all targets of that
 * call.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Args2 Xタイプ（TribeEnum）
/// Args1 X%減らす
/// </summary>
public class AbilityReduceDamageTeamTribe : MonsterAbilityComponent 
{
	public AbilityReduceDamageTeamTribe()
	{
	}

	public override int ID
	{
		get { return 2003; }
	}

	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
		// Counts every controller the team returns, the actor included, with no alive check here.
		int sameTribeCount = insideTeam.GetControllers().Count(mc => (int)mc.Status.Tribe.Tribe == Args2);

		List<MonsterController> targetControllers = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);
		foreach (MonsterController mc in targetControllers)
		{
			AppendReduceDamage(mc, true, sameTribeCount, actor);
		}
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		int sameTribeCount = insideTeam.GetControllers().Count(mc => (int)mc.Status.Tribe.Tribe == Args2);

		List<MonsterController> targetControllers = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);
		foreach (MonsterController mc in targetControllers)
		{
			AppendReduceDamage(mc, false, sameTribeCount, actor);
		}
	}

	private void AppendReduceDamage(MonsterController mc, bool isAwake, int sameAttributeCount, MonsterController actor)
	{
		if (mc == null || mc.IsDead()) { return; }

		mc.PushExecSkill(this);
		var condition = new MonsterStatusShield();
		// Args1 = 20 with 2 matches gives 0.8^2 = 0.64; no matches give 1.
		condition.Factor = Mathf.Pow((100 - Args1) * 0.01f, (float)sameAttributeCount);
		mc.ApplyCondition(actor, condition, isAwake);
		mc.PopExecSkill();
	}
}
