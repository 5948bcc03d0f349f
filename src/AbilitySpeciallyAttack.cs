/*
 * Boosts the actor's own attack by Args2 percent when any opponent it will hit has a tribe value
 * equal to Args1. For an all-range actor these are the outside team's AlivedMonsterList; otherwise
 * it is the one opponent picked by the inside team's selector.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 特効
/// 指定した属性(Args1)に効果を発揮する
/// </summary>
public class AbilitySpeciallyAttack : MonsterAbilityComponent
{
	public AbilitySpeciallyAttack()
	{
	}

	public override int ID
	{
		get { return 1014; }
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> monsters = new List<MonsterController>();
		if (actor.AttackRange == eAttackRange.All)
		{
			monsters = outsideTeam.AlivedMonsterList;
		}
		else
		{
			int targetIndex = insideTeam.Selecter.GetTargetIndex(actor);
			monsters.Add(outsideTeam.GetController(targetIndex));
		}
		if (monsters == null){ return; }

		bool isContains = false;
		foreach (MonsterController otherMonster in monsters)
		{
			// Null entries are skipped, so a missing single target leaves the boost unapplied.
			if (otherMonster == null){ continue; }
			if ((int)otherMonster.Status.Tribe.Tribe == Args1)
			{
				isContains = true;
				break;
			}
		}
		
		if (isContains)
		{
			actor.PushExecSkill(this);
			var condition = new MonsterStatusPowerup();
			// Args2 = 50 gives Factor 1.5.
			condition.Factor = ((float)Args2 * 0.01f) + 1f;
			actor.ApplyCondition(actor, condition, false);
			actor.PopExecSkill();
		}
	}
}
