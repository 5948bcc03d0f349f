/*
 * Deals flat single-target damage to each enemy in range. The damage grows with the number of drop
 * items the player team holds. The actor's attack plays no part in it.
 */
using System;
using System.Collections.Generic;
public class PlayerSkillDirectAttackItemBoxCount : MonsterSkillComponent
{
	public override int ID
	{
		get
		{
			return 1028;
		}
	}

	public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		PlayerTeamController playerTeamController = insideTeam as PlayerTeamController;
		// Flat base Args1 plus Args2 per drop item. Example: Args1 100, Args2 50 and 3 items give
		// 250.
		int p = this.Args1 + this.Args2 * playerTeamController.GetEnableDropItemList().Count;
		List<MonsterController> skillTargetControllers = MonsterSkillComponent.GetSkillTargetControllers(actor, this.SkillRange, insideTeam, outsideTeam, MonsterSkillComponent.eSkillTargetSide.Outside);
		foreach (MonsterController current in skillTargetControllers)
		{
			// Penetration is on only when Args3 is 1.
			bool is_penetrate = this.Args3 == 1;
			outsideTeam.PreDamage(p, current.GetTeamIndex(), eAttackRange.Single, is_penetrate);
			outsideTeam.Damage(current.GetTeamIndex(), eAttackRange.Single);
			MonsterSkillComponent.ShowPlayerAttackEffect(actor, current);
		}
	}
}
