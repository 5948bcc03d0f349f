/*
 * Shields each living selected target with a factor of (100 - Args1)% compounded per gravestone on
 * the player team; nothing happens when the inside team is not a player team.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ダメージ軽減:墓石数X 	
/// 墓石ごとに被ダメージを現在の値の( 100% - X )%に減らす
/// </summary>
public class AbilityReduceDamageGraveStoneCount : MonsterAbilityComponent 
{
	public AbilityReduceDamageGraveStoneCount()
	{
	}

	public override int ID
	{
		get { return 2004; }
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		var playerTeam = insideTeam as PlayerTeamController;
		if (playerTeam == null) { return; }
		// Counted once, so all targets share the same factor.
		int graveStoneCount = playerTeam.GetGraveStoneCount();

		List<MonsterController> targetControllers = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);
		foreach (MonsterController mc in targetControllers)
		{
			ReduceDamage(mc, graveStoneCount, actor);
		}
	}
	
	private void ReduceDamage(MonsterController target, int stoneCount, MonsterController actor)
	{
		if (target == null || target.IsDead()) { return; }

		target.PushExecSkill(this);
		var condition = new MonsterStatusShield();
		// Args1 = 10 with 3 stones gives 0.9^3 = 0.729; with no stones the factor is 1.
		condition.Factor = Mathf.Pow( (100 - Args1) * 0.01f, (float)stoneCount);
		target.ApplyCondition(actor, condition, false);
		target.PopExecSkill();
	}
}
