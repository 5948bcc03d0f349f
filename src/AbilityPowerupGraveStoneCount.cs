/*
 * Multiplies each living selected target's attack by (100 + Args1)% once per gravestone counted on
 * the player team at execution time.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbilityPowerupGraveStoneCount : MonsterAbilityComponent 
{
	public AbilityPowerupGraveStoneCount()
	{
	}

	public override int ID
	{
		get { return 4014; }
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		// Args1 Xの値
		// Args2 対象
		// Args3 設定されているが参照しない。

		List<MonsterController> targetControllers = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);
		var playerTeam = insideTeam as PlayerTeamController;

		// Read once, so every target gets the same factor.
		int howManyGrave = playerTeam.GetGraveStoneCount();
		foreach (MonsterController mc in targetControllers)
		{
			PowerupGraveStone(mc, false, howManyGrave, actor);
		}
	}

	private void PowerupGraveStone(MonsterController mc, bool isAwake, int graveStoneCount, MonsterController actor)
	{
		if (mc == null || mc.IsDead()) { return; }
		mc.PushExecSkill(this);
		var condition = new MonsterStatusPowerup();
		// Compounds per stone: Args1 = 10 with 3 stones gives 1.1^3 ≈ 1.331, and zero stones give
		// 1.
		condition.Factor = Mathf.Pow( (100 + Args1) * 0.01f, (float)graveStoneCount);
		mc.ApplyCondition(actor, condition, isAwake);
		mc.PopExecSkill();
	}
}
