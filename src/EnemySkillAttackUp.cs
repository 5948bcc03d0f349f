/*
 * Grants a power-up condition to each living ally that the skill range selects. ExecSkill gathers
 * the inside-side targets, and Powerup applies a MonsterStatusPowerup whose Factor is Args1 read
 * as a percent, with the actor as its source.
 */
using System.Collections.Generic;

using UnityEngine;

public class EnemySkillAttackUp : MonsterSkillComponent
{
  public override int ID
  {
    get { return 1000; }
  }

  public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
  {
    List<MonsterController> targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
    for (int index = 0; index < targetList.Count; index++)
    {
      MonsterController target = targetList[index];
      Powerup(target, actor);
    }
  }

  private void Powerup(MonsterController mc, MonsterController actor)
  {
    if (mc == null || !mc.IsAlive())
    {
      return;
    }

    // The apply sits between PushExecSkill and PopExecSkill on the target; keep the pair balanced
    // when adding steps.
    mc.PushExecSkill(this);

    MonsterStatusPowerup status = new MonsterStatusPowerup();
    // Args1 is a percent, so Args1 = 150 gives Factor 1.5.
    status.Factor = Args1 * 0.01f;
    mc.ApplyCondition(actor, status);

    mc.PopExecSkill();
  }
}
