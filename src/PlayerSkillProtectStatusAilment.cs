/// <summary>
/// 状態異常から保護
/// </summary>
public class PlayerSkillProtectStatusAilment : MonsterSkillComponent
{
    public override int ID { get { return 4027; } }

    public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
    {
        // Each living ally in SkillRange gets a MonsterStatusProtectStatusAilment condition built
        // from the Args values.
        var targets = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
        foreach (var target in targets)
        {
            AppendProtect(target, actor);
        }
    }

    void AppendProtect(MonsterController mc, MonsterController actor)
    {
        if (mc != null && mc.IsAlive())
        {
            // The condition is applied between PushExecSkill and PopExecSkill, and only after the
            // null and liveness check.
            mc.PushExecSkill(this);

            var status = new MonsterStatusProtectStatusAilment();
            // Args1 to Args3 are eStatusTag values to protect against. When Args1 is 0, only
            // eStatusTag.Count is added instead.
            var arg = new int[] { Args1, Args2, Args3 };
            if (Args1 == 0)
            {
                status.ProtectIDList.Add(eStatusTag.Count);
            }
            else
            {
                // Zeros are skipped: Args1 = 3, Args2 = 0 and Args3 = 5 put tags 3 and 5 into
                // ProtectIDList.
                for (int i = 0; i < arg.Length; i++)
                {
                    if (arg[i] == 0) { continue; }
                    var id = (eStatusTag)arg[i];
                    status.ProtectIDList.Add(id);
                }
            }

            mc.ApplyCondition(actor, status, false);
            mc.PopExecSkill();
        }
    }
}
