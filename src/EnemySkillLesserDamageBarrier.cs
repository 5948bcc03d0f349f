/*
 * Puts a lesser-damage barrier condition on each living ally in skill range. ExecSkill collects
 * inside-side targets, and AppendBarrier applies the status between PushExecSkill and
 * PopExecSkill.
 */
using System.Collections.Generic;

using UnityEngine;

public class EnemySkillLesserDamageBarrier : MonsterSkillComponent
{
  public override int ID
  {
    get { return 2008; }
  }

  public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
  {
    List<MonsterController> targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
    for (int index = 0; index < targetList.Count; index++)
    {
      MonsterController target = targetList[index];
      AppendBarrier(target, actor);
    }
  }

  private void AppendBarrier(MonsterController target, MonsterController actor)
  {
    // Null and dead targets return early, so only living allies receive the barrier.
    if (target == null || target.IsDead())
    {
      return;
    }

    target.PushExecSkill(this);

    MonsterStatusLesserDamageBarrier status = new MonsterStatusLesserDamageBarrier();
    // Args1 is copied as it is, not scaled by 0.01 like the factor-based skills.
    status.BarrierThreshold = Args1;
    target.ApplyCondition(actor, status);

    target.PopExecSkill();
  }
}
