/*
 * Raises the attack factor of each living selected target in proportion to how much HP the actor
 * has lost. ExecSkill computes the lost fraction once and passes it to AttackUp for every target.
 * AttackUp builds a powerup condition and applies it between the target's PushExecSkill and
 * PopExecSkill calls.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Args1 攻撃力の増加率
/// Args2 制限なし 0 制限あり1
/// Args3 対象選択 0 ランダム 1 優先
/// </summary>
public class AbilityAttackUpPerDamaged : MonsterAbilityComponent 
{
	public AbilityAttackUpPerDamaged()
	{
	}

	public override int ID
	{
		get { return 4017; }
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> targetControllers = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);

		float beforeHP = actor.Status.MasterStatus.HP;
		float currentHP = actor.Status.RuntimeStatus.HP;
		// Fraction of master HP already lost; e.g. master HP 1000 and current HP 250 give 0.75.
		float damagedRate = (beforeHP - currentHP) / beforeHP;

		// Args2 設定されているがここでは参照しない
		// Args3 設定されているがここでは参照しない

		foreach (MonsterController mc in targetControllers)
		{
			AttackUp(mc, damagedRate, actor);
		}
	}

	private void AttackUp(MonsterController mc, float damagedRate, MonsterController actor)
	{
		if (mc == null || mc.IsDead()) { return; }
		mc.PushExecSkill(this);

		var condition = new MonsterStatusPowerup();

		//  倍率には1を加えて 
		// 1 + (倍率 - 1 ) * HPが減った割合
		float baseVal = Args1 * 0.01f - 1.0f;
		// With Args1 = 150 and damagedRate 0.75, baseVal is 0.5 and addVal is 0.375, so Factor
		// becomes 1.375; at full HP the factor stays 1.
		float addVal = baseVal * damagedRate;

		condition.Factor = 1.0f + addVal;
		mc.ApplyCondition(actor, condition, false);
		mc.PopExecSkill();
	}
}
