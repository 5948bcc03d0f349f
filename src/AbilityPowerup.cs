/*
 * Applies a percentage attack multiplier from Args1 to each living selected target. It is applied
 * once in the pre-check with isAwake true, which then also runs the base pre-check, and again on
 * execution with isAwake false.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
///  %の攻撃力UPステータスを付与
/// 素のパラメータに適用する
/// </summary>
public class AbilityPowerup : MonsterAbilityComponent
{
	public AbilityPowerup()
	{
	}

	public override int ID
	{
		get { return 4004; }
	}

	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
		List<MonsterController> targetControllers = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);
		foreach (MonsterController mc in targetControllers)
		{
			PowerUp(mc, true, actor);
		}
		base.PreCheckAbility(ability, actor, insideTeam);
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> targetControllers = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);
		foreach (MonsterController mc in targetControllers)
		{
			PowerUp(mc, false, actor);
		}
	}

	private void PowerUp(MonsterController target, bool isAwake, MonsterController actor)
	{
		if (target == null || target.IsDead()) { return; }

		target.PushExecSkill(this);
		var condition = new MonsterStatusPowerup();
		// Args1 is the whole multiplier in percent, not an increase: 150 gives Factor 1.5, and 100
		// gives 1.0, leaving attack unchanged.
		condition.Factor = Args1 * 0.01f;
		target.ApplyCondition(actor, condition, isAwake);
		target.PopExecSkill();
	}

}
