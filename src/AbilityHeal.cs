/*
 * Heals each living selected target by the fixed amount Args1, passed to the player team's damage
 * calls as negative damage; nothing happens when the inside team is not a player team.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 回復：高回復
/// </summary>
public class AbilityHeal : MonsterAbilityComponent 
{
	public AbilityHeal()
	{
	}

	public override int ID
	{
		get { return 3000; }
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

		int healPoint = Args1;

		// 単なる回復はHPを1まで削るような真似をしちゃいけない
		if (Args1 < 0)
		{
			int nokoriHP = mc.Status.RuntimeStatus.HP + healPoint;
			//残りHPが0以下になる
			if (nokoriHP <= 0)
			{
				// Clamps a negative amount so the target keeps 1 HP: HP 30 with Args1 -50 gives
				// nokoriHP -20, so healPoint becomes -50 + 21 = -29.
				healPoint = healPoint - (nokoriHP -1);
			}
			
			//残HPが1以下で、圧縮ダメージが0になる
			if ((mc.Status.RuntimeStatus.HP <= 1) && (healPoint == 0))
			{
				// no damage
				return;
			}
		}

		// The sign is flipped, so a positive Args1 reaches PreDamage as negative damage for the
		// target's team index before Damage applies it.
		team.PreDamage(-healPoint, mc.GetTeamIndex(), eAttackRange.Single, true);
		team.Damage(mc.GetTeamIndex(), eAttackRange.Single);
	}
}
