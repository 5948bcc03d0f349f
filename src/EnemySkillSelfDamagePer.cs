/*
 * Damages each living inside-side target by Args1 percent of its current runtime HP, not its
 * master HP, through PreDamage followed by Damage.
 */
using System.Collections.Generic;

using UnityEngine;

public class EnemySkillSelfDamagePer : MonsterSkillComponent
{
  public override int ID
  {
    get { return 3005; }
  }

  public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
  {
    List<MonsterController> targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
    for (int index = 0; index < targetList.Count; index++)
    {
      MonsterController target = targetList[index];
      Damage(target);
    }
  }

  private void Damage(MonsterController mc)
  {
    if (mc == null || !mc.IsAlive())
    {
      return;
    }

    // Example: current HP 350 and Args1 = 20 give 70. Because the base is current HP, repeated
    // uses deal less as HP falls.
    int damagePoint = (int)Utility.RoundUp(mc.Status.RuntimeStatus.HP * (Args1 * 0.01f));
    mc.PreDamage(damagePoint, DamageEffectController.eDamageEffectType.Normal);
    mc.Damage();
  }
}
