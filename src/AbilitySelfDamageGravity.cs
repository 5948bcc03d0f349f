/*
 * Deals each living selected target damage equal to Args1 percent of its current HP through the
 * inside team's damage calls. The hit never takes a target below 1 HP. Nothing happens while the
 * actor is dead.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Args1		: %ダメージ
/// 
/// 自傷ダメージ
/// 現在HPを参照する。
/// </summary>
public class AbilitySelfDamageGravity : MonsterAbilityComponent 
{
	public AbilitySelfDamageGravity()
	{
	}

	public override int ID
	{
		get { return 3008; }
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		if (actor == null || actor.IsDead()) { return; }

		List<MonsterController> targetControllers = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);	
		foreach(MonsterController mc in targetControllers)
		{
			Gravity(mc, insideTeam);
		}
	}
	
	private void Gravity(MonsterController target, MonsterTeamController insideTeam)
	{
		if (target == null || target.IsDead()) { return; }
	
		int damage = (int)Utility.RoundUp(target.Status.RuntimeStatus.HP * (Args1 * 0.01f), 3);
		// A gravity barrier turns any hit into exactly 1 damage.
		if (target.StatusFactor.GravityBarrier) { damage = 1; }

		//残HP計算
		int nokoriHP = target.Status.RuntimeStatus.HP - damage;
		//残りHPが0以下になる
		if (nokoriHP <= 0)
		{
			// E.g. HP 1 with a 1-point barrier hit gives nokoriHP 0, so damage becomes 1 + (0 - 1)
			// = 0, and the check below skips it.
			damage = damage + (nokoriHP - 1);
		}

		//残HPが1以下で、圧縮ダメージが0になる
		if ((target.Status.RuntimeStatus.HP <= 1) && (damage == 0))
		{
			// no damage
			return;
		}

		insideTeam.PreDamage( damage, target.GetTeamIndex(), eAttackRange.Single, true );
		insideTeam.Damage(target.GetTeamIndex(), eAttackRange.Single);
	}
}
