/*
 * Hits each outside target in range for Args1 percent of the actor's effective attack. It adds a
 * further Args2 percent of that attack when the target's tribe is Wizard.
 */
using System.Collections.Generic;

using UnityEngine;

public class EnemySkillWizardKillerPer : MonsterSkillComponent
{
  public override int ID
  {
    get { return 1014; }
  }

  public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
  {
    int attackPoint = (int)Utility.RoundUp(actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor);
    int damagePoint = (int)Utility.RoundUp(attackPoint * (Args1 * 0.01f));

    int teamIndex = 0;
    List<MonsterController> targetList = MonsterSkillComponent.GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside);
    for (int index = 0; index < targetList.Count; index++)
    {
      MonsterController targetMC = targetList[index];
      int damage = damagePoint;
      if (targetMC.Status.Tribe.Tribe == eMonsterTribe.Wizard)
      {
        // The bonus is computed from attackPoint and rounded separately. With attack 200, Args1 =
        // 100 and Args2 = 50, a Wizard takes 200 + 100 = 300 and others take 200.
        damage += (int)Utility.RoundUp(attackPoint * (Args2 * 0.01f));
      }
      // Args3 = 1 makes the hit ignore evasion.
      bool isIgnoreEvasion = Args3 == 1;
      teamIndex = targetMC.GetTeamIndex();
      outsideTeam.PreDamage(damage, targetMC.GetTeamIndex(), eAttackRange.Single, isIgnoreEvasion);
      MonsterSkillComponent.ShowEnemyAttackEffects(actor, eAttackRange.Single, insideTeam, outsideTeam, teamIndex);
    }
  }
}
