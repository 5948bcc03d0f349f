/// <summary>
/// 毒無効
/// </summary>
public class PlayerSkillNature : MonsterSkillComponent
{
    public override int ID { get { return 3009; } }

    public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
    {
        // Each living ally in SkillRange gets a MonsterStatusNature condition sourced from the
        // actor.
        var targets = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
        foreach (var target in targets)
        {
            AppendNature(target, actor);
        }
    }

    void AppendNature(MonsterController target, MonsterController actor)
    {
        if (target == null || target.IsDead())
        {
            return;
        }

        // The condition is applied inside a PushExecSkill/PopExecSkill pair, entered only after
        // the null and death check.
        target.PushExecSkill(this);
        var status = new MonsterStatusNature();
        // Args1 is read as a percent, so 50 becomes a Factor of 0.5.
        status.Factor = Args1 * 0.01f;

        target.ApplyCondition(actor, status, false);
        target.PopExecSkill();
    }
}
