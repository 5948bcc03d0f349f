/// <summary>
/// 強化状態解除
/// </summary>
public class PlayerSkillReleaseStatistics : MonsterSkillComponent
{
    public override int ID { get { return 4003; } }

    public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
    {
        // Targets are enemies (Outside) picked by SkillRange, and null or dead ones are skipped in
        // Release.
        var targets = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside);
        foreach (var target in targets)
        {
            Release(target);
        }
    }

    void Release(MonsterController mc)
    {
        if (mc == null || mc.IsDead())
        {
            return;
        }
        // When Args1 is 0, every condition whose IsGood is true is removed. Otherwise each nonzero
        // Args value is a tag, and only good conditions with that tag are removed.
        var arg = new int[] { Args1, Args2, Args3 };
        if (arg[0] == 0)
        {
            mc.RevertCondition(s => s.IsGood());
        }
        else
        {
            for (int i = 0; i < arg.Length; i++)
            {
                if (arg[i] == 0) { continue; }
                // tag is declared per iteration, so each lambda passed to RevertCondition captures
                // its own value.
                var tag = (eStatusTag)arg[i];
                mc.RevertCondition(s => s.IsGood() && s.Tag == tag);
            }
        }
        // Condition effects are refreshed once, after all removals, in either branch.
        mc.UpdateConditionEffects();
    }
}
