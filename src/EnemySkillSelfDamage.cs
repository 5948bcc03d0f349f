/*
 * Deals Args1 as flat damage, with the normal damage effect, to each living monster that the range
 * selects on the actor's own side. The damage is queued with PreDamage and then applied with
 * Damage.
 */
using System.Collections.Generic;

using UnityEngine;

public class EnemySkillSelfDamage : MonsterSkillComponent
{
  public override int ID
  {
    get { return 3004; }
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

    // A flat amount, with no attack scaling in this code.
    mc.PreDamage(Args1, DamageEffectController.eDamageEffectType.Normal);
    mc.Damage();
  }
}
