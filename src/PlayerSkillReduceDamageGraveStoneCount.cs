/*
 * Gives living allies in SkillRange a shield whose factor compounds with the number of grave
 * stones on the player team. When there are no stones, nothing is applied.
 */
using UnityEngine;

/// <summary>
/// 墓石数が多いほどシールド率up
/// </summary>
public class PlayerSkillReduceDamageGraveStoneCount : MonsterSkillComponent
{
    public override int ID { get { return 2004; } }

    public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
    {
        var playerTeam = insideTeam as PlayerTeamController;
        var graveStoneCount = playerTeam.GetGraveStoneCount();
        // Zero stones would make Mathf.Pow return 1, so the early return skips a shield that
        // changes nothing.
        if (graveStoneCount <= 0) { return; }

        var targets = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
        foreach (var target in targets)
        {
            ApplyShield(target, graveStoneCount, actor);
        }
    }

    void ApplyShield(MonsterController target, int stoneCount, MonsterController actor)
    {
        if (target == null || target.IsDead())
        {
            return;
        }
        // ApplyCondition sits between PushExecSkill and PopExecSkill, entered only after the null
        // and death check.
        target.PushExecSkill(this);
        var status = new MonsterStatusShield();
        
        // Each stone multiplies by (100 - Args1) percent: Args1 = 10 with 3 stones gives 0.9^3 =
        // 0.729.
        status.Factor = Mathf.Pow((100 - Args1) * 0.01f, stoneCount);

        target.ApplyCondition(actor, status, false);
        target.PopExecSkill();
    }
}
