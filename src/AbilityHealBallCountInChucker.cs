/*
 * Heals each living selected target by Args1 times the actor card's charged energy, passing the
 * amount to the player team's damage calls as negative damage.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Args1 回復量
/// </summary>
public class AbilityHealBallCountInChucker : MonsterAbilityComponent 
{
	public AbilityHealBallCountInChucker()
	{
	}

	public override int ID
	{
		get { return 3003; }
	}

	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
		base.PreCheckAbility(ability, actor, insideTeam);
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> targetControllers = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);
		var playerTeam = insideTeam as PlayerTeamController;
		var card = actor as MonsterCardController;

		// E.g. Args1 = 20 with 3 charged energy heals 60 per target.
		int healPoint = (Args1 * card.ChargedEnergy);
		if (card.ChargedEnergy == 0) {
			// With no charged energy, a positive Args1 still heals 1, while a zero or negative
			// Args1 heals nothing.
			healPoint = Args1 > 0 ? 1 : 0;
		}
		foreach(MonsterController mc in targetControllers)
		{
			if(playerTeam!=null && mc.IsAlive())
			{
				playerTeam.PreDamage(-healPoint , mc.GetTeamIndex() , eAttackRange.Single ,true);
				playerTeam.Damage(mc.GetTeamIndex() , eAttackRange.Single);
			}
		}
	}
}
