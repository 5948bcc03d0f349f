/*
 * Applies a MonsterStatusPowerup to targets from GetSkillMultiTargetControllers. Args1 goes to
 * target selection and Args2 becomes the percent factor, applied between PushExecSkill and
 * PopExecSkill.
 */
using System.Collections.Generic;

public class EnemySkillTargetPowerDown : MonsterSkillComponent
{
  public override int ID
  {
    get { return 5006; }
  }

  public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
  {
    List<MonsterController> targetList = MonsterSkillComponent.GetSkillMultiTargetControllers(actor, SkillRange, Args1, insideTeam, outsideTeam);
    for (int index = 0; index < targetList.Count; index++)
    {
      MonsterController target = targetList[index];
      PowerDown(target, actor);
    }
  }

  private void PowerDown(MonsterController target, MonsterController actor)
  {
    if (target == null || !target.IsAlive())
    {
      return;
    }

    target.PushExecSkill(this);

    MonsterStatusPowerup status = new MonsterStatusPowerup();
    // Args2 = 60 gives Factor 0.6; here Args1 only feeds target selection.
    status.Factor = Args2 * 0.01f;
    target.ApplyCondition(actor, status);

    target.PopExecSkill();
  }
}
