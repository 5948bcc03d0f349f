/*
 * Adds one flat attack bonus to every living selected target, sized from the actor card's charged
 * energy. The energy is turned into a gamma rate over 10. GammaHelper then combines that rate, a
 * limit of Args1 tenths and an average of Args2 percent of the actor's effective attack into a
 * single value.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Args1 Xの値
/// Args2 1%あたりの数値Xの増加量の値
/// </summary>
public class AbilityPowerUpByCountOfBallInChucker : MonsterAbilityComponent 
{
	public AbilityPowerUpByCountOfBallInChucker()
	{
	}

	public override int ID
	{
		get { return 4011; }
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> targetControllers = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);
		var card = actor as MonsterCardController;

		var chargedEnergy = card.ChargedEnergy;
		float gammaRate = GammaHelper.GetGammaRate(chargedEnergy, 10);

		float gammaLimit = Utility.RoundUp(Args1 * 0.1f, 3);
		// Effective attack is runtime attack times the attack factor; e.g. 500 × 1.2 = 600, and
		// Args2 = 30 then makes the average 180.
		var targetAttack = (int)Utility.RoundUp(actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor, 3);
		var gammaAverage = (int)Utility.RoundUp(targetAttack * ((float)Args2 * 0.01f), 3);

		int attackPowerValue = GammaHelper.GetGammaValue(gammaRate, gammaLimit, gammaAverage);

		foreach (MonsterController mc in targetControllers)
		{
			if (mc.IsAlive())
			{
				mc.PushExecSkill(this);
				var condition = new MonsterStatusPowerupAddition();
				condition.Value = attackPowerValue;
				mc.ApplyCondition(actor, condition, false);
				mc.PopExecSkill();
			}
		}
	}

}
