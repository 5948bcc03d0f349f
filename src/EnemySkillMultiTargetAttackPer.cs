/*
 * Deals Args2 percent of the actor's effective attack to each target picked by
 * GetSkillMultiTargetControllers, which receives Args1 together with the range. Each hit is queued
 * on the outside team and followed by the enemy attack effect for that target's slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemySkillMultiTargetAttackPer : MonsterSkillComponent
{
  public override int ID
  {
    get { return 1008; }
  }

  public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
  {
    int attackPoint = (int)Utility.RoundUp(actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor);
    // Example: attack 200 with AttackFactor 1.0 and Args2 = 150 gives 300 per target.
    int damagePoint = (int)Utility.RoundUp(attackPoint * (Args2 * 0.01f));

    List<MonsterController> targetList = MonsterSkillComponent.GetSkillMultiTargetControllers(actor, SkillRange, Args1, insideTeam, outsideTeam);
    for (int index = 0; index < targetList.Count; index++)
    {
      MonsterController targetMC = targetList[index];
      // Args3 = 1 makes the hit ignore evasion.
      bool isIgnoreEvasion = Args3 == 1;
      outsideTeam.PreDamage(damagePoint, targetMC.GetTeamIndex(), eAttackRange.Single, isIgnoreEvasion);
      MonsterSkillComponent.ShowEnemyAttackEffects(actor, eAttackRange.Single, insideTeam, outsideTeam, targetMC.GetTeamIndex());
    }
  }
}
