/*
 * Switches the ball type of each living selected target to BallFactory's DownBall with Args1 as
 * its power. The condition is applied in the pre-check with isAwake true and again on execution
 * with isAwake false.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 墓石を破壊する弾(BallFactory.eBallTag.DownBall)を付与。
/// Args1 弾丸の威力変更（倍率）
/// </summary>
public class AbilityShootGraveStoneBreakBall : MonsterAbilityComponent 
{
	public AbilityShootGraveStoneBreakBall()
	{
	}

	public override int ID
	{
		get { return 4005; }
	}

	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
		List<MonsterController> targetControllers = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);
		foreach (MonsterController mc in targetControllers)
		{
			GraveStoneBreakBall(mc, true, actor);
		}
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> targetControllers = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);
		foreach (MonsterController mc in targetControllers)
		{
			GraveStoneBreakBall(mc, false, actor);
		}
	}

	private void GraveStoneBreakBall(MonsterController target, bool isAwake, MonsterController actor)
	{
		if (target == null || target.IsDead()) { return; }

		// The push/pop pair surrounds only ApplyCondition, so the calls on the target stay
		// balanced.
		target.PushExecSkill(this);
		var condition = new MonsterStatusBallType();
		condition.BallType = BallFactory.eBallTag.DownBall;//この効果だけBallFactoryへの依存性を持つ特殊実装。
		// Args1 is stored unscaled, unlike the percentage arguments that other abilities multiply
		// by 0.01.
		condition.BallPower = Args1;
		target.ApplyCondition(actor, condition, isAwake);
		target.PopExecSkill();
	}

}
