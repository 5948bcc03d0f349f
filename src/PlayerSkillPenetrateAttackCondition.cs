/// <summary>
/// 貫通攻撃状態異状
/// </summary>
public class PlayerSkillPenetrateAttackCondition : MonsterSkillComponent
{
    public override int ID { get { return 4012; } }

    public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
    {
        // Targets are allies picked by SkillRange, and each living one gets a
        // MonsterStatusPenetrate condition with no parameters.
        var targets = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
        foreach (var target in targets)
        {
            Penetrate(target, actor);
        }
    }

    void Penetrate(MonsterController mc, MonsterController actor)
    {
        if (mc != null && mc.IsAlive())
        {
            // ApplyCondition is wrapped by PushExecSkill(this) and PopExecSkill, and the liveness
            // check keeps dead targets out of the pair.
            mc.PushExecSkill(this);
            var status = new MonsterStatusPenetrate();

            mc.ApplyCondition(actor, status, false);
            mc.PopExecSkill();
        }
    }
}
