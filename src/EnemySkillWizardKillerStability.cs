using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// ワイズキラー(スタビリティ)
/// </summary>
public class EnemySkillWizardKillerStability : MonsterSkillComponent
{
  public override int ID
  {
    get { return 1015; }
  }

  public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
  {
    // Flat wizard-killer damage: each outside target in range takes Args1, plus Args2 if its tribe
    // is Wizard, with evasion ignored when Args3 is 1.
    int damagePoint = Args1;

    int teamIndex = 0;
    List<MonsterController> targetList = MonsterSkillComponent.GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside);
    for (int index = 0; index < targetList.Count; index++)
    {
      MonsterController targetMC = targetList[index];
      int damage = damagePoint;
      if (targetMC.Status.Tribe.Tribe == eMonsterTribe.Wizard)
      {
        // Example: Args1 = 100 and Args2 = 50 give 150 to a Wizard and 100 to others.
        damage += Args2;
      }
      bool isIgnoreEvasion = Args3 == 1;
      teamIndex = targetMC.GetTeamIndex();
      outsideTeam.PreDamage(damage, targetMC.GetTeamIndex(), eAttackRange.Single, isIgnoreEvasion);
      MonsterSkillComponent.ShowEnemyAttackEffects(actor, eAttackRange.Single, insideTeam, outsideTeam, teamIndex);
    }
  }
}
