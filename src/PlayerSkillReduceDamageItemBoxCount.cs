/*
 * Gives living allies in SkillRange a shield whose factor compounds with the number of entries in
 * the player team's enabled drop item list. An empty list skips the skill.
 */
using UnityEngine;

/// <summary>
/// 未開封宝箱
/// </summary>
public class PlayerSkillReduceDamageItemBoxCount : MonsterSkillComponent
{
    public override int ID { get { return 2002; } }

    public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
    {
        var playerTeam = insideTeam as PlayerTeamController;
        // The box count is taken once before targeting, so every target uses the same exponent.
        var boxCount = playerTeam.GetEnableDropItemList().Count;
        if (boxCount <= 0) { return; }

        var targets = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
        foreach (var target in targets)
        {
            ApplyShield(target, boxCount, actor);
        }
    }

    void ApplyShield(MonsterController mc, int boxCount, MonsterController actor)
    {
        if (mc != null && mc.IsAlive())
        {
            // ApplyCondition is wrapped by PushExecSkill(this) and PopExecSkill inside the
            // liveness check.
            mc.PushExecSkill(this);
            var status = new MonsterStatusShield();

            // This uses the same formula as the grave-stone shield: Args1 = 20 with 2 boxes gives
            // 0.8^2 = 0.64.
            status.Factor = Mathf.Pow((100 - Args1) * 0.01f, boxCount);

            mc.ApplyCondition(actor, status, false);
            mc.PopExecSkill();
        }
    }
}
