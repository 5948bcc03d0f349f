/*
 * Gives each living ally in skill range an invincible condition, with the actor as source. The
 * condition is applied between PushExecSkill and PopExecSkill on the target.
 */
using System.Collections.Generic;

public class EnemySkillInvincible : MonsterSkillComponent
{
  public override int ID
  {
    get { return 5029; }
  }

  public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
  {
    List<MonsterController> targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
    for (int index = 0; index < targetList.Count; index++)
    {
      MonsterController target = targetList[index];
      // Null or non-alive targets are skipped without stopping the loop.
      if (target != null && target.IsAlive())
      {
        target.PushExecSkill(this);

        MonsterStatusInvincible status = new MonsterStatusInvincible();
        target.ApplyCondition(actor, status);

        target.PopExecSkill();
      }
    }
  }
}
