/*
 * Registers ID 5009 with an empty ExecSkill, so running it through ExecSkill changes neither team.
 */
using UnityEngine;

/// <summary>
/// 蘇生
/// </summary>
public class EnemySkillRevival : MonsterSkillComponent
{
  public override int ID
  {
    get { return 5009; }
  }

  public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
  {
    // この関数ではない
  }
}
