/*
 * Heals the ability's targets in proportion to the player team's grave stone count. Nothing
 * happens unless the inside team is a player team with at least one stone.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbilityHealGraveStoneCount : MonsterAbilityComponent
{
	public override int ID{ get{ return 3007; } }
	public override void ExecSkill(Ability ability,MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		PlayerTeamController playerTeam = insideTeam as PlayerTeamController;

		if(playerTeam == null)
			return;

		int graveStoneCount = playerTeam.GetGraveStoneCount();

		if(graveStoneCount <= 0)
			return;

		List<MonsterController> list = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);

		foreach(MonsterController targetMc in list)
		{
			Heal(targetMc, graveStoneCount);
		}
	}

	private void Heal(MonsterController target, int stoneCount)
	{
		if(target == null || target.IsDead())
			return;

		float ratio = Args1 * 0.01f;
		// Based on master HP, not current HP: master HP 1000, Args1 5 and 3 stones give 150.
		int maxHp = (int)Utility.RoundUp(target.Status.MasterStatus.HP * ratio * stoneCount, 3);

		// Healing is a negative PreDamage with the Heal effect type, followed by Damage to apply
		// it.
		target.PreDamage(-maxHp, DamageEffectController.eDamageEffectType.Heal);
		target.Damage();
	}
}
