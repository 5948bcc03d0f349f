/*
 * Strips every good condition from each living monster that the skill range selects on the outside
 * side. It takes no arguments and does not call UpdateConditionEffects afterwards.
 */
using System.Collections.Generic;

using UnityEngine;

public class EnemySkillReleaseStatistics : MonsterSkillComponent
{
  public override int ID
  {
    get { return 4000; }
  }

  public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
  {
    List<MonsterController> targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside);
    for (int index = 0; index < targetList.Count; index++)
    {
      MonsterController target = targetList[index];
      Release(target);
    }
  }

  private void Release(MonsterController mc)
  {
    // Null or non-alive targets are skipped.
    if (mc == null || !mc.IsAlive())
    {
      return;
    }

    mc.RevertCondition((IMonsterStatus s) => { return s.IsGood(); });
  }
}
