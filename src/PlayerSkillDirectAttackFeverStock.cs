/*
 * Deals single-target damage to enemies: a percentage of the actor's attack, scaled by the player
 * team's fever stock rate. While fever time is active, the full amount is used. It does nothing
 * when the inside team is not a player team.
 */
using System;
using System.Collections.Generic;
public class PlayerSkillDirectAttackFeverStock : MonsterSkillComponent
{
	public override int ID
	{
		get
		{
			return 1030;
		}
	}

	public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		PlayerTeamController playerTeamController = insideTeam as PlayerTeamController;
		if (playerTeamController == null)
		{
			return;
		}
		float num = playerTeamController.GetFeverStockRate();
		// During fever time the stock rate is ignored and replaced by 1, so full damage is dealt.
		if (playerTeamController.IsFeverTime())
		{
			num = 1f;
		}
		int p = (int)Utility.RoundUp((float)actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor, 3);
		// Example: attack 1000 with factor 1.0, Args1 200 and rate 0.5 gives roughly 1000 per
		// target. Each step is rounded by Utility.RoundUp.
		int num2 = (int)Utility.RoundUp((float)p * ((float)this.Args1 * 0.01f) * num, 3);
		List<MonsterController> skillTargetControllers = MonsterSkillComponent.GetSkillTargetControllers(actor, this.SkillRange, insideTeam, outsideTeam, MonsterSkillComponent.eSkillTargetSide.Outside);
		foreach (MonsterController current in skillTargetControllers)
		{
			// Args3 equal to 1 makes the hit penetrate. Any other value does not.
			bool is_penetrate = this.Args3 == 1;
			// Each target gets PreDamage with the amount, then Damage at the same team index, then
			// the hit effect, in that order.
			outsideTeam.PreDamage(num2, current.GetTeamIndex(), eAttackRange.Single, is_penetrate);
			outsideTeam.Damage(current.GetTeamIndex(), eAttackRange.Single);
			MonsterSkillComponent.ShowPlayerAttackEffect(actor, current);
		}
	}
}
