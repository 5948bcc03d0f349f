/// <summary>
/// 全体回復
/// </summary>
public class PlayerSkillHealsAllMembers : MonsterSkillComponent
{
    public override int ID { get { return 4040; } }

    public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
    {
        // Each living ally in SkillRange gets its own MonsterStatusHealsAllMembers condition,
        // which is built without any Args values.
        var targets = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
        foreach (var target in targets)
        {
            HealsAllMembers(actor, target);
        }
    }

    void HealsAllMembers(MonsterController actor, MonsterController target)
    {
        if (target == null || target.IsDead())
        {
            return;
        }

        // PushExecSkill(this) and PopExecSkill wrap ApplyCondition, and the early return above
        // happens before the push, so no push is left unpopped.
        target.PushExecSkill(this);
        var status = new MonsterStatusHealsAllMembers();

        target.ApplyCondition(actor, status, false);
        target.PopExecSkill();
    }
}
