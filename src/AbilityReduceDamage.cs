/*
 * Gives each living selected target a shield condition whose factor is Args1 percent. It is
 * applied in the pre-check with isAwake true and on execution with isAwake false.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ダメージ軽減:パッシブ「不動」	
/// ダメージ軽減:CS「不死王」	
/// ダメージ軽減:パッシブ「銅の肌」	
/// 被ダメージを減少させる
/// </summary>
public class AbilityReduceDamage : MonsterAbilityComponent
{
	public AbilityReduceDamage()
	{
	}

	public override int ID
	{
		get { return 2002; }
	}

	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
		// This pre-check does not call the base pre-check.
		List<MonsterController> targetControllers = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);
		foreach(MonsterController mc in targetControllers)
		{	
			AppendReduceDamage(mc, true, actor);
		}
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> targetControllers = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);	
		foreach(MonsterController mc in targetControllers)
		{	
			AppendReduceDamage(mc, false, actor);
		}
	}

	private void AppendReduceDamage(MonsterController mc, bool isAwake, MonsterController actor)
	{
		if (mc == null || mc.IsDead()) { return; }

		mc.PushExecSkill(this);
		var condition = new MonsterStatusShield();
		// Args1 = 70 gives Factor 0.7; how that factor scales incoming damage is left to the
		// shield condition.
		condition.Factor = (float)Args1 * 0.01f;
		mc.ApplyCondition(actor, condition, isAwake);
		mc.PopExecSkill();
	}
}
