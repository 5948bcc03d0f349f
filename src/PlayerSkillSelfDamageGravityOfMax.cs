/*
 * Player skill that costs each living monster on the actor's own side within SkillRange Args1
 * percent of its master HP, never taking it below 1 remaining HP. Under a gravity barrier the cost
 * is set to 1.
 */
using System.Collections.Generic;
using UnityEngine;


public class PlayerSkillSelfDamageGravityOfMax : MonsterSkillComponent
{
	public override int ID { get { return 3008; } }
	
	public override void ExecSkill(
		MonsterSkillBase skillInfo,
		MonsterController actor,
		MonsterTeamController insideTeam,
		MonsterTeamController outsideTeam)
	{
		List<MonsterController> mcList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
		foreach (MonsterController mc in mcList) {
			Damage(mc, insideTeam);
		}
	}

	private void Damage(MonsterController mc, MonsterTeamController insideTeam)
	{
		if (mc == null || mc.IsDead()) {
			return;
		}
		int value = (int)Utility.RoundUp(mc.Status.MasterStatus.HP * (Args1 * 0.01f), 3);
		if (mc.StatusFactor.GravityBarrier) {
			value = 1;
		}
		if (value > 0) {
			// Example: current HP 50 and a cost of 80 give diff -30, so the cost becomes 80 +
			// (-31) = 49; a monster already at 1 HP takes 0.
			int diff = mc.Status.RuntimeStatus.HP - value;
			value = diff <= 0 ? value + (diff - 1) : value;//自分自身を最低Hp1まで減少させる。
		}
		// A negative value (from a negative Args1) is shown with the Heal effect instead of
		// Normal.
		DamageEffectController.eDamageEffectType effectType =
			(value >= 0) ? DamageEffectController.eDamageEffectType.Normal : DamageEffectController.eDamageEffectType.Heal;
		mc.PreDamage(value, effectType);
		mc.Damage();
	}
}
