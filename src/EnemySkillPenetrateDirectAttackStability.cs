/*
 * Flat-damage form of the penetrating attack: each outside target in range is queued Args1 damage
 * with evasion ignored, then shown the enemy attack effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemySkillPenetrateDirectAttackStability : MonsterSkillComponent
{
  public override int ID
  {
    get { return 1021; }
  }

  public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
  {
    int teamIndex = 0;
    // Args1 is used directly, without scaling by the actor's attack or factors.
    int damagePoint = Args1;

    List<MonsterController> targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside);
    for (int index = 0; index < targetList.Count; index++)
    {
      MonsterController targetMC = targetList[index];
      teamIndex = targetMC.GetTeamIndex();
      outsideTeam.PreDamage(damagePoint, teamIndex, eAttackRange.Single, true);
      MonsterSkillComponent.ShowEnemyAttackEffects(actor, eAttackRange.Single, insideTeam, outsideTeam, teamIndex);
    }
  }
}
