/*
 * At execution only, grants each inside-team skill target within SkillRange a power-up that grows
 * with the number of drop items the player team has enabled. PreCheckAbility is not overridden
 * here. A team that is not a PlayerTeamController receives nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class AbilityAttackUpItemBoxCount : MonsterAbilityComponent
{
	public override int ID
	{
		get
		{
			return 4034;
		}
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		PlayerTeamController playerTeamController = insideTeam as PlayerTeamController;
		if (playerTeamController == null)
		{
			return;
		}
		int count = playerTeamController.GetEnableDropItemList().Count;
		List<MonsterController> skillTargetControllers = MonsterSkillComponent.GetSkillTargetControllers(actor, this.SkillRange, insideTeam, outsideTeam, MonsterSkillComponent.eSkillTargetSide.Inside);
		foreach (MonsterController target in skillTargetControllers)
		{
			this.AttackUp(target, count, actor);
		}
	}

	private void AttackUp(MonsterController target, int boxCount, MonsterController actor)
	{
		if (target == null || target.IsDead())
		{
			return;
		}
		target.PushExecSkill(this);
		MonsterStatusPowerup monsterStatusPowerup = new MonsterStatusPowerup();
		// Args1 is the percent added per box: Args1 10 with 3 boxes gives (100 + 30) * 0.01 = 1.3,
		// and with no boxes the factor is 1.0.
		monsterStatusPowerup.Factor = (float)(100 + this.Args1 * boxCount) * 0.01f;
		target.ApplyCondition(actor, monsterStatusPowerup, false);
		target.PopExecSkill();
	}
}
