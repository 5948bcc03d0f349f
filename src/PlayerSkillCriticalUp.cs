/// <summary>
/// クリティカルUp
/// </summary>
public class PlayerSkillCriticalUp : MonsterSkillComponent
{
    public override int ID { get { return 4011; } }

    public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
    {
        // Targets are allies picked by SkillRange, and each living one gets a
        // MonsterStatusCritical condition from the actor.
        var targets = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
        foreach (var target in targets)
        {
            CriticalUp(target, actor);
        }
    }

    void CriticalUp(MonsterController mc, MonsterController actor)
    {
        if (mc != null && mc.IsAlive())
        {
            // ApplyCondition runs between PushExecSkill(this) and PopExecSkill, and the liveness
            // check comes first so the pair stays balanced.
            mc.PushExecSkill(this);
            // Args1 goes into Factor unscaled, unlike the percent conversion in the attack-up
            // skill, so 20 stays 20.
            var factor = Args1;
            var status = new MonsterStatusCritical();
            status.Factor = factor;

            mc.ApplyCondition(actor, status, false);
            mc.PopExecSkill();
        }
    }
}
