/*
 * Stuns the targets chosen by GetSkillMultiTargetControllers, using Args1 and the skill range. It
 * sets IsStun on a new MonsterStatusStun and applies it with the actor as source, between
 * PushExecSkill and PopExecSkill.
 */
using System.Collections.Generic;

public class EnemySkillStun : MonsterSkillComponent
{
  public override int ID
  {
    get { return 5001; }
  }

  public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
  {
    List<MonsterController> targetList = MonsterSkillComponent.GetSkillMultiTargetControllers(actor, SkillRange, Args1, insideTeam, outsideTeam);
    for (int index = 0; index < targetList.Count; index++)
    {
      MonsterController target = targetList[index];
      Stun(target, actor);
    }
  }

  private void Stun(MonsterController target, MonsterController actor)
  {
    // Null or dead targets are skipped, and the loop continues.
    if (target == null || target.IsDead())
    {
      return;
    }

    target.PushExecSkill(this);

    MonsterStatusStun status = new MonsterStatusStun();
    status.IsStun = true;
    target.ApplyCondition(actor, status);

    target.PopExecSkill();
  }
}
