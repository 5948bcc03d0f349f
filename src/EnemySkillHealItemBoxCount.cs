/*
 * Heals allies in range by a share of their master HP, multiplied by the number of enabled drop
 * items on the outside team, which is read as a PlayerTeamController.
 */
using System.Collections.Generic;

using UnityEngine;

public class EnemySkillHealItemBoxCount : MonsterSkillComponent
{
  public override int ID
  {
    get { return 3006; }
  }

  public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
  {
    PlayerTeamController playerTeam = outsideTeam as PlayerTeamController;
    int itemBoxCount = playerTeam.GetEnableDropItemList().Count;
    // Zero enabled drop items ends the skill with no heal.
    if (itemBoxCount <= 0)
    {
      return;
    }

    List<MonsterController> targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
    for (int index = 0; index < targetList.Count; index++)
    {
      MonsterController target = targetList[index];
      Heal(target, itemBoxCount);
    }
  }

  private void Heal(MonsterController target, int boxCount)
  {
    // Null or non-alive targets are skipped one by one, and the rest of the list still heals.
    if (target == null || !target.IsAlive())
    {
      return;
    }

    float healPer = Args1 * 0.01f;
    // Example: master HP 800, Args1 = 10 and 2 boxes give 800 * 0.1 * 2 = 160, healed through a
    // negated PreDamage.
    int healPoint = (int)Utility.RoundUp(target.Status.MasterStatus.HP * healPer * boxCount);
    target.PreDamage(-healPoint, DamageEffectController.eDamageEffectType.Heal);
    target.Damage();
  }
}
