/*
 * Applies a gravity barrier condition, which takes no parameters, to each living ally in range.
 * The actor is its source.
 */
using System.Collections.Generic;
public class PlayerSkillGravityBarrier : MonsterSkillComponent
{
	public override int ID
	{
		get
		{
			return 2005;
		}
	}

	public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> skillTargetControllers = MonsterSkillComponent.GetSkillTargetControllers(actor, this.SkillRange, insideTeam, outsideTeam, MonsterSkillComponent.eSkillTargetSide.Inside);
		foreach (MonsterController current in skillTargetControllers)
		{
			this.AppendGravityBarrier(actor, current);
		}
	}

	private void AppendGravityBarrier(MonsterController actor, MonsterController target)
	{
		// Unlike the other barrier skills, this one also returns early when the actor is null.
		if (actor == null || target == null || target.IsDead())
		{
			return;
		}
		// The push and the pop bracket the condition, so the target sees this skill as the one
		// executing while it is applied.
		target.PushExecSkill(this);
		MonsterStatusGravityBarrier value = new MonsterStatusGravityBarrier();
		target.ApplyCondition(actor, value, false);
		target.PopExecSkill();
	}
}
