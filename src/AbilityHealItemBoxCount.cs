/*
 * Heals the ability's targets in proportion to the number of enabled drop items on the player
 * team. Nothing happens unless the inside team is a player team with at least one such item.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbilityHealItemBoxCount : MonsterAbilityComponent
{
	public override int ID{ get{ return 3006; } }
	public override void ExecSkill(Ability ability,MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		PlayerTeamController playerTeam = insideTeam as PlayerTeamController;
		
		if(playerTeam == null)
			return;

		int itemBoxCount = playerTeam.GetEnableDropItemList().Count;

		if(itemBoxCount <= 0)
			return;

		List<MonsterController> list = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);

		foreach(MonsterController targetMc in list)
		{
			Heal(targetMc, itemBoxCount);
		}
	}

	private void Heal(MonsterController target, int boxCount)
	{
		if(target == null || target.IsDead())
			return;

		float ratio = Args1 * 0.01f;
		// Based on master HP, not current HP: master HP 2000, Args1 10 and 2 boxes give 400.
		int maxHp = (int)Utility.RoundUp(target.Status.MasterStatus.HP * ratio * boxCount, 3);

		// Healing is a negative PreDamage with the Heal effect type, followed by Damage to apply
		// it.
		target.PreDamage(-maxHp, DamageEffectController.eDamageEffectType.Heal);
		target.Damage();
	}
}
