/*
 * Heals allies in range by a share of their master HP, scaled by the number of grave stones on the
 * opposing team. Nothing happens when the outside team is not a PlayerTeamController or has no
 * grave stones.
 */
using System.Collections.Generic;

using UnityEngine;

public class EnemySkillHealGraveStoneCount : MonsterSkillComponent
{
  public override int ID
  {
    get { return 3007; }
  }

  public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
  {
    // For a team that is not a player team the cast yields null, which ends the skill before any
    // target is gathered.
    PlayerTeamController playerTeam = outsideTeam as PlayerTeamController;
    if (playerTeam == null)
    {
      return;
    }

    int numberOfGrave = playerTeam.GetGraveStoneCount();
    if (numberOfGrave <= 0)
    {
      return;
    }

    List<MonsterController> targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
    for (int index = 0; index < targetList.Count; index++)
    {
      MonsterController target = targetList[index];
      Heal(target, numberOfGrave);
    }
  }

  private void Heal(MonsterController target, int stoneCount)
  {
    if (target == null || target.IsDead())
    {
      return;
    }

    float healPer = Args1 * 0.01f;
    // The heal grows linearly with stones: master HP 1000, Args1 = 5 and 3 stones give 1000 * 0.05
    // * 3 = 150, rounded up by Utility.RoundUp.
    int healPoint = (int)Utility.RoundUp(target.Status.MasterStatus.HP * healPer * stoneCount);
    // The heal goes through the damage path: PreDamage gets the negated amount with the Heal
    // effect type, then Damage is called.
    target.PreDamage(-healPoint, DamageEffectController.eDamageEffectType.Heal);
    target.Damage();
  }
}
