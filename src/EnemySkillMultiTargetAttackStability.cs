/*
 * Fixed-damage form of the multi-target attack. Each target returned by
 * GetSkillMultiTargetControllers, given Args1 and the skill range, is queued Args2 damage on the
 * outside team and shown the matching attack effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemySkillMultiTargetAttackStability : MonsterSkillComponent
{
  public override int ID
  {
    get { return 1009; }
  }

  public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
  {
    // Args2 is a flat amount, independent of the actor's attack and status factors.
    int damagePoint = Args2;

    List<MonsterController> targetList = MonsterSkillComponent.GetSkillMultiTargetControllers(actor, SkillRange, Args1, insideTeam, outsideTeam);
    for (int index = 0; index < targetList.Count; index++)
    {
      MonsterController targetMC = targetList[index];
      bool isIgnoreEvasion = Args3 == 1;
      outsideTeam.PreDamage(damagePoint, targetMC.GetTeamIndex(), eAttackRange.Single, isIgnoreEvasion);
      MonsterSkillComponent.ShowEnemyAttackEffects(actor, eAttackRange.Single, insideTeam, outsideTeam, targetMC.GetTeamIndex());
    }
  }
}
