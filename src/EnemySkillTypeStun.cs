/*
 * Stuns every living outside-team monster whose tribe equals Args1 cast to eMonsterTribe,
 * regardless of skill range. Each match gets a MonsterStatusStun applied between PushExecSkill and
 * PopExecSkill.
 */
using System.Collections.Generic;

public class EnemySkillTypeStun : MonsterSkillComponent
{
  public override int ID
  {
    get { return 5002; }
  }

  public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
  {
    // The list comes straight from the team's living list, not from range selection.
    List<MonsterController> targetList = outsideTeam.AlivedMonsterList;
    for (int index = 0; index < targetList.Count; index++)
    {
      MonsterController target = targetList[index];
      if (target.Status.Tribe.Tribe == (eMonsterTribe)Args1)
      {
        Stun(target, actor);
      }
    }
  }

  private void Stun(MonsterController target, MonsterController actor)
  {
    if (target == null || !target.IsAlive())
    {
      return;
    }

    target.PushExecSkill(this);

    MonsterStatusStun status = new MonsterStatusStun();
    // IsStun is not set here, unlike the range-based stun skill.
    target.ApplyCondition(actor, status);

    target.PopExecSkill();
  }
}
