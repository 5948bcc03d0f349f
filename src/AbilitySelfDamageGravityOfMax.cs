/*
 * Deals each living selected target damage equal to Args1 percent of its master HP, not its
 * current HP. It applies the same gravity-barrier and keep-1-HP rules as the current-HP variant,
 * through the inside team's damage calls.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Args1		: %ダメージ
/// 
/// 自傷ダメージ
/// 最大HPを参照する。
/// </summary>
public class AbilitySelfDamageGravityOfMax : MonsterAbilityComponent 
{
	public AbilitySelfDamageGravityOfMax()
	{
	}

	public override int ID
	{
		get { return 3009; }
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

	/// <summary>
	/// 圧縮ダメージを適用する。
	/// </summary>
	/// <param name="target">Target.</param>
	/// <param name="insideTeam">Inside team.</param>
	private void Gravity(MonsterController target, MonsterTeamController insideTeam)
	{
		if (target == null || target.IsDead()) { return; }

		// Master HP 1000 with Args1 = 50 gives 500 whatever the current HP is.
		int damage = (int)Utility.RoundUp(target.Status.MasterStatus.HP * (Args1 * 0.01f), 3);
		if (target.StatusFactor.GravityBarrier) { damage = 1; }

		//残HP計算
		int nokoriHP = target.Status.RuntimeStatus.HP - damage;
		//残りHPが0以下になる
		if (nokoriHP <= 0)
		{
			// E.g. current HP 300 and damage 500 give nokoriHP -200, so damage becomes 500 - 201 =
			// 299, leaving 1 HP.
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
