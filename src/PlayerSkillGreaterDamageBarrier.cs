/*
 * Applies a damage barrier condition to each ally in range. Its threshold is Args1 and the actor
 * is its source. Null or dead allies are skipped.
 */
using System.Collections.Generic;
public class PlayerSkillGreaterDamageBarrier : MonsterSkillComponent
{
	public override int ID
	{
		get
		{
			return 2006;
		}
	}

	public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> skillTargetControllers = MonsterSkillComponent.GetSkillTargetControllers(actor, this.SkillRange, insideTeam, outsideTeam, MonsterSkillComponent.eSkillTargetSide.Inside);
		foreach (MonsterController current in skillTargetControllers)
		{
			this.AppendBarrier(current, actor);
		}
	}

	private void AppendBarrier(MonsterController target, MonsterController actor)
	{
		if (target == null || target.IsDead())
		{
			return;
		}
		// The push and the pop bracket the condition, so the target sees this skill as the one
		// executing while it is applied.
		target.PushExecSkill(this);
		MonsterStatusGreaterDamageBarrier monsterStatusGreaterDamageBarrier = new MonsterStatusGreaterDamageBarrier();
		// Args1 is copied straight into BarrierThreshold, with no scaling.
		monsterStatusGreaterDamageBarrier.BarrierThreshold = this.Args1;
		target.ApplyCondition(actor, monsterStatusGreaterDamageBarrier, false);
		target.PopExecSkill();
	}
}
