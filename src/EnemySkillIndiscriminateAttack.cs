/*
 * Hits one random living monster from either team, never the actor, for Args1 percent of the
 * actor's effective attack. A target on a player team is shown the enemy attack effects, and any
 * other target has its team's Damage called directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemySkillIndiscriminateAttack : MonsterSkillComponent
{
  public override int ID
  {
    get { return 1007; }
  }

  public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
  {
    // The pool merges both teams' living lists and then removes the actor, so the actor cannot hit
    // itself.
    List<MonsterController> targetList = new List<MonsterController>();
    targetList.AddRange(insideTeam.AlivedMonsterList);
    targetList.AddRange(outsideTeam.AlivedMonsterList);
    targetList.Remove(actor);

    // With int bounds, Random.Range excludes the upper bound, so a pool of 5 yields an index from
    // 0 to 4.
    int randomIndex = Random.Range(0, targetList.Count);
    MonsterController targetMC = targetList[randomIndex];
    // Membership in the inside team's living list decides which team receives the damage.
    MonsterTeamController receiveDamageTeam = insideTeam.AlivedMonsterList.Contains(targetMC) ? insideTeam : outsideTeam;
    // Args3 = 1 makes the hit ignore evasion.
    bool isIgnoreEvasion = Args3 == 1;

    int attackPoint = (int)Utility.RoundUp(actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor);
    int damagePoint = (int)Utility.RoundUp(attackPoint * (Args1 * 0.01f));
    receiveDamageTeam.PreDamage(damagePoint, targetMC.GetTeamIndex(), eAttackRange.Single, isIgnoreEvasion);
    if (receiveDamageTeam is PlayerTeamController)
    {
      MonsterSkillComponent.ShowEnemyAttackEffects(actor, eAttackRange.Single, insideTeam, outsideTeam, targetMC.GetTeamIndex());
    }
    else
    {
      receiveDamageTeam.Damage(targetMC.GetTeamIndex(), eAttackRange.Single);
    }
  }
}
