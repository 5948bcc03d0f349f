/*
 * Heals each living selected target by Args1 percent of its master HP and passes the amount to the
 * player team as negative damage. It uses the same clamp as the fixed heal, so a negative
 * percentage cannot take a target below 1 HP.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// HP%が回復
/// </summary>
public class AbilityHealPer : MonsterAbilityComponent 
{
	public AbilityHealPer()
	{
	}

	public override int ID
	{
		get { return 3001; }
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> targetControllers = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);
		var playerTeam = insideTeam as PlayerTeamController;
		foreach (MonsterController mc in targetControllers)
		{
			Heal(mc, playerTeam);
		}
	}

	private void Heal(MonsterController mc, PlayerTeamController team)
	{
		if (team == null || mc == null || mc.IsDead()) { return; }

		// Percent of master HP passed through Utility.RoundUp with 3; e.g. master HP 800 and Args1
		// = 25 give 200.
		int healPoint = (int)Utility.RoundUp(mc.Status.MasterStatus.HP * (Args1 * 0.01f), 3);

		// 単なる回復はHPを1まで削るような真似をしちゃいけない
		if (Args1 < 0)
		{
			int nokoriHP = mc.Status.RuntimeStatus.HP + healPoint;
			//残りHPが0以下になる
			if (nokoriHP <= 0)
			{
				healPoint = healPoint - (nokoriHP -1);
			}
			
			//残HPが1以下で、圧縮ダメージが0になる
			if ((mc.Status.RuntimeStatus.HP <= 1) && (healPoint == 0))
			{
				// no damage
				return;
			}
		}

		team.PreDamage(-healPoint, mc.GetTeamIndex(), eAttackRange.Single, true);
		team.Damage(mc.GetTeamIndex(), eAttackRange.Single);
	}
}
