/*
 * Deals single-target damage made of a base percentage of the actor's attack plus a further
 * percentage for each drop item the player team holds. The total is computed once and every enemy
 * in range gets the same value.
 */
using System;
using System.Collections.Generic;
public class PlayerSkillDirectAttackItemBoxCountPer : MonsterSkillComponent
{
	public override int ID
	{
		get
		{
			return 1035;
		}
	}

	public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		PlayerTeamController playerTeamController = insideTeam as PlayerTeamController;
		int p = (int)Utility.RoundUp((float)actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor, 3);
		// The base part and the per-item part are each rounded on their own before they are
		// combined.
		int num = (int)Utility.RoundUp((float)p * ((float)this.Args1 * 0.01f), 3);
		int num2 = (int)Utility.RoundUp((float)p * ((float)this.Args2 * 0.01f), 3);
		// Example: attack 1000, Args1 100, Args2 20 and 4 items give 1000 + 200 × 4 = 1800.
		int num3 = num + num2 * playerTeamController.GetEnableDropItemList().Count;
		List<MonsterController> skillTargetControllers = MonsterSkillComponent.GetSkillTargetControllers(actor, this.SkillRange, insideTeam, outsideTeam, MonsterSkillComponent.eSkillTargetSide.Outside);
		foreach (MonsterController current in skillTargetControllers)
		{
			// Penetration is on only when Args3 is 1.
			bool is_penetrate = this.Args3 == 1;
			outsideTeam.PreDamage(num3, current.GetTeamIndex(), eAttackRange.Single, is_penetrate);
			outsideTeam.Damage(current.GetTeamIndex(), eAttackRange.Single);
			MonsterSkillComponent.ShowPlayerAttackEffect(actor, current);
		}
	}
}
