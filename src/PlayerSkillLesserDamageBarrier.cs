/// <summary>
/// 閾値以下のダメージ無効
/// </summary>
public class PlayerSkillLesserDamageBarrier : MonsterSkillComponent
{
    public override int ID { get { return 2007; } }

    public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
    {
        // Targets are allies picked by SkillRange, and each living one receives a barrier sourced
        // from the actor.
        var targets = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
        foreach (var target in targets)
        {
            AppendBarrier(target, actor);
        }
    }

    void AppendBarrier(MonsterController target, MonsterController actor)
    {
        if (target == null || target.IsDead())
        {
            return;
        }
        // The dead-or-null check runs before PushExecSkill, so the matching PopExecSkill always
        // follows.
        target.PushExecSkill(this);
        var status = new MonsterStatusLesserDamageBarrier();
        // Args1 is used as the threshold as is, with no percent scaling.
        status.BarrierThreshold = this.Args1;

        target.ApplyCondition(actor, status, false);
        target.PopExecSkill();
    }
}
