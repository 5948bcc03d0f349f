/*
 * Hits each outside target in range for Args1 percent of the actor's effective attack. The
 * ignore-evasion argument is always true, so Args3 plays no part.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemySkillPenetrateDirectAttackPer : MonsterSkillComponent
{
  public override int ID
  {
    get { return 1020; }
  }

  public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
  {
    int teamIndex = 0;
    int attackPoint = (int)Utility.RoundUp(actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor);
    // Attack 120 with factor 1.5 gives 180, and Args1 = 50 then makes 90 per target.
    int damagePoint = (int)Utility.RoundUp(attackPoint * (Args1 * 0.01f));

    List<MonsterController> targetList = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside);
    for (int index = 0; index < targetList.Count; index++)
    {
      MonsterController targetMC = targetList[index];
      teamIndex = targetMC.GetTeamIndex();
      // The literal true takes the place of the Args3 check used by the other attacks.
      outsideTeam.PreDamage(damagePoint, teamIndex, eAttackRange.Single, true);
      MonsterSkillComponent.ShowEnemyAttackEffects(actor, eAttackRange.Single, insideTeam, outsideTeam, teamIndex);
    }
  }
}
