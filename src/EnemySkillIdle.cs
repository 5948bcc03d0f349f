/*
 * Skill 2 is an idle action: ExecSkill is empty, so selecting it changes neither team.
 */
using UnityEngine;

public class EnemySkillIdle : MonsterSkillComponent
{
  public override int ID
  {
    get { return 2; }
  }

  public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
  {
    // 何もしない
  }
}
