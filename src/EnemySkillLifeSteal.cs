/*
 * Attacks each outside target in range for Args1 percent of the actor's effective attack. It then
 * heals the actor by Args2 percent of the total damage estimated across all targets. The estimate
 * is computed here with Utility.CalculateDamage and the target's shield factors, separately from
 * the damage queued through PreDamage.
 */
using System.Collections.Generic;

using UnityEngine;

public class EnemySkillLifeSteal : MonsterSkillComponent
{
  public override int ID
  {
    get { return 1019; }
  }

  public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
  {
    // teamIndex only ever holds the current target's index for the effect call.
    int teamIndex = 0;
    int singleAttackPoint = (int)Utility.RoundUp(actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor);
    int singleDamagePoint = (int)Utility.RoundUp(singleAttackPoint * (Args1 * 0.01f));
    int totalDamagePoint = 0;

    List<MonsterController> targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside);
    for (int index = 0; index < targetList.Count; index++)
    {
      MonsterController targetMC = targetList[index];
      bool isIgnoreEvasion = Args3 == 1;
      outsideTeam.PreDamage(singleDamagePoint, targetMC.GetTeamIndex(), eAttackRange.Single, isIgnoreEvasion);
      // The per-target estimate applies the target's defence and defense factor, then ShieldFactor
      // and SuperShieldFactor: 40 after defence with factors 0.5 and 1.0 gives 20.
      int damagePoint = Utility.CalculateDamage((int)singleDamagePoint, targetMC.Status.RuntimeStatus.Defence, targetMC.StatusFactor.DefenseFactor, isIgnoreEvasion);
      damagePoint = (int)Utility.RoundUp(damagePoint * targetMC.StatusFactor.ShieldFactor * targetMC.StatusFactor.SuperShieldFactor);
      totalDamagePoint += damagePoint;

      teamIndex = targetMC.GetTeamIndex();
      MonsterSkillComponent.ShowEnemyAttackEffects(actor, eAttackRange.Single, insideTeam, outsideTeam, teamIndex);
    }

    // Example: estimates of 20 and 30 total 50, and Args2 = 40 heals 50 * 0.4 = 20.
    int healPoint = (int)Utility.RoundUp(totalDamagePoint * (Args2 * 0.01f));
    // An empty target list or a zero total skips the self-heal entirely.
    if (healPoint != 0)
    {
      actor.PreDamage(-healPoint, DamageEffectController.eDamageEffectType.Heal);
      actor.Damage();
    }
  }
}
