/*
 * Gives living allies in SkillRange a shield whose factor compounds with how many living team
 * members have the tribe given by Args2, while Args1 sets the per-member reduction.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// 同タイプ数が多いほどシールド率up
/// </summary>
public class PlayerSkillReduceDamageTeamTribe : MonsterSkillComponent
{
    public override int ID { get { return 2003; } }

    public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
    {
        // Each living member's tribe is cast to int and compared with Args2, once before
        // targeting. There is no early return, so a count of 0 still applies a shield whose factor
        // is 1.
        var sameTribeCount = insideTeam.AlivedMonsterList.Count(mc => (int)mc.Status.Tribe.Tribe == this.Args2);
        var targets = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
        foreach (var target in targets)
        {
            AppendShield(target, sameTribeCount, actor);
        }
    }

    void AppendShield(MonsterController target, int sameTribeCount, MonsterController actor)
    {
        if (target == null || target.IsDead())
        {
            return;
        }
        target.PushExecSkill(this);
        var status = new MonsterStatusShield();
        // Args1 = 15 with 2 matching members gives 0.85^2 = 0.7225.
        status.Factor = Mathf.Pow((100 - Args1) * 0.01f, sameTribeCount);
        target.ApplyCondition(actor, status, false);
        target.PopExecSkill();
    }
}
