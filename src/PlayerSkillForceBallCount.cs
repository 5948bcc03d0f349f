/*
 * Applies a forced ball count condition, set to Args1, to each ally in range, with the actor as
 * its source.
 */
using System.Collections.Generic;
public class PlayerSkillForceBallCount : MonsterSkillComponent
{
	public override int ID
	{
		get
		{
			return 4039;
		}
	}

	public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> skillTargetControllers = MonsterSkillComponent.GetSkillTargetControllers(actor, this.SkillRange, insideTeam, outsideTeam, MonsterSkillComponent.eSkillTargetSide.Inside);
		foreach (MonsterController current in skillTargetControllers)
		{
			this.ForceBall(current, actor);
		}
	}

	private void ForceBall(MonsterController target, MonsterController actor)
	{
		// Null or dead targets are skipped.
		if (target == null || target.IsDead())
		{
			return;
		}
		// The push and the pop bracket the condition, so the target sees this skill as the one
		// executing while it is applied.
		target.PushExecSkill(this);
		MonsterStatusForceBallCount monsterStatusForceBallCount = new MonsterStatusForceBallCount();
		// Args1 is passed through unchanged as the ball count.
		monsterStatusForceBallCount.BallCount = this.Args1;
		target.ApplyCondition(actor, monsterStatusForceBallCount, false);
		target.PopExecSkill();
	}
}
