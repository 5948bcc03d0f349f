/*
 * Applies a ball type condition to each ally in range. It sets the DownBall tag with power Args1,
 * with the actor as its source.
 */
using System.Collections.Generic;
public class PlayerSkillGraveStoneBreakBall : MonsterSkillComponent
{
	public override int ID
	{
		get
		{
			return 4034;
		}
	}

	public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> skillTargetControllers = MonsterSkillComponent.GetSkillTargetControllers(actor, this.SkillRange, insideTeam, outsideTeam, MonsterSkillComponent.eSkillTargetSide.Inside);
		foreach (MonsterController current in skillTargetControllers)
		{
			this.GraveStoneBreakBall(current, actor);
		}
	}

	private void GraveStoneBreakBall(MonsterController target, MonsterController actor)
	{
		// Null or dead targets are skipped, so the condition goes only to living allies.
		if (target == null || target.IsDead())
		{
			return;
		}
		// The push and the pop bracket the condition, so the target sees this skill as the one
		// executing while it is applied.
		target.PushExecSkill(this);
		MonsterStatusBallType monsterStatusBallType = new MonsterStatusBallType();
		monsterStatusBallType.BallPower = this.Args1;
		// The ball type is always DownBall here. Only the power comes from Args1.
		monsterStatusBallType.BallType = BallFactory.eBallTag.DownBall;
		target.ApplyCondition(actor, monsterStatusBallType, false);
		target.PopExecSkill();
	}
}
