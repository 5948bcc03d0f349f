/*
 * Removes bad conditions from each living ally in range: either every bad condition, or only those
 * whose tag matches Args1 to Args3. The target's condition effects are refreshed afterwards.
 */
using System.Collections.Generic;

using UnityEngine;

public class EnemySkillRecoveryBadStatus : MonsterSkillComponent
{
  public override int ID
  {
    get { return 5032; }
  }

  public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
  {
    List<MonsterController> targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
    for (int index = 0; index < targetList.Count; index++)
    {
      MonsterController target = targetList[index];
      Recovery(target);
    }
  }

  private void Recovery(MonsterController target)
  {
    if (target == null || target.IsDead())
    {
      return;
    }

    int[] tags = new int[] { Args1, Args2, Args3 };
    // Args1 = 0 means remove all bad conditions. A nonzero Args1 switches to tag filtering, and
    // zero entries among the args are skipped.
    if (tags[0] == 0)
    {
      target.RevertCondition((IMonsterStatus s) => { return s.IsBad(); });
    }
    else
    {
      for (int index = 0; index < tags.Length; ++index)
      {
        if (tags[index] == 0)
        {
          continue;
        }

        // Example: Args1 = 3, Args2 = 0 and Args3 = 5 revert bad conditions tagged 3 and 5 in two
        // passes.
        eStatusTag tag = (eStatusTag)tags[index];
        // The tag is a fresh local in each pass, so each lambda captures its own value.
        target.RevertCondition((IMonsterStatus s) => { return s.IsBad() && s.Tag == tag; });
      }
    }

    // Effects are refreshed once, after all reverts are done.
    target.UpdateConditionEffects();
  }
}
