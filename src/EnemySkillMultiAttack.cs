/*
 * Strikes each outside target in range a random number of times, between Args1 and Args2
 * inclusive. Every hit uses the actor's effective attack along with its attribute power and
 * appended attribute, and shows its own attack effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemySkillMultiAttack : MonsterSkillComponent
{
  public override int ID
  {
    get { return 1006; }
  }

  public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
  {
    List<MonsterController> targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside);
    // The attack is computed once and reused for every hit on every target.
    int attackPoint = (int)Utility.RoundUp(actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor);
    bool isIgnoreEvasion = Args3 == 1;

    for (int index = 0; index < targetList.Count; index++)
    {
      MonsterController targetMC = targetList[index];
      // With ints, Random.Range excludes the maximum, hence Args2 + 1. Args1 = 2 and Args2 = 4
      // yield 2, 3 or 4 hits, rolled again for each target.
      int atkCount = Random.Range(Args1, Args2 + 1);
      for (int count = 0; count < atkCount; count++)
      {
        outsideTeam.PreDamage(attackPoint, actor.StatusFactor.AttributePower, actor.StatusFactor.AppendAttribute, targetMC.GetTeamIndex(), eAttackRange.Single, isIgnoreEvasion);
        MonsterSkillComponent.ShowEnemyAttackEffects(actor, eAttackRange.Single, insideTeam, outsideTeam, targetMC.GetTeamIndex());
      }
    }
  }
}
