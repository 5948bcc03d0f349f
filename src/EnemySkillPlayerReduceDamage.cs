/*
 * Applies a MonsterStatusShield to each living outside-side target in range, with Factor set to
 * Args1 as a percent. AppendShield checks the actor and target, then applies the status between
 * PushExecSkill and PopExecSkill.
 */
using System.Collections.Generic;

public class EnemySkillPlayerReduceDamage : MonsterSkillComponent
{
  public override int ID
  {
    get { return 5037; }
  }

  public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
  {
    List<MonsterController> targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside);
    for (int index = 0; index < targetList.Count; index++)
    {
      MonsterController target = targetList[index];
      AppendShield(actor, target);
    }
  }

  private void AppendShield(MonsterController actor, MonsterController target)
  {
    // A null actor stops the shield as well, since the actor is passed as the condition's source.
    if (actor == null || target == null || target.IsDead())
    {
      return;
    }

    target.PushExecSkill(this);

    MonsterStatusShield status = new MonsterStatusShield();
    // Args1 = 70 gives Factor 0.7.
    status.Factor = Args1 * 0.01f;
    target.ApplyCondition(actor, status);

    target.PopExecSkill();
  }
}
