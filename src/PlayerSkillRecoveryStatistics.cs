/// <summary>
/// 状態異常回復
/// </summary>
public class PlayerSkillRecoveryStatistics : MonsterSkillComponent
{
    public override int ID { get { return 4005; } }

    public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
    {
        // Targets are allies picked by SkillRange, and null or dead ones are skipped in Recovery.
        var targets = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
        foreach (var target in targets)
        {
            Recovery(target);
        }
    }

    void Recovery(MonsterController mc)
    {
        if (mc == null || mc.IsDead())
        {
            return;
        }
        // When Args1 is 0, every condition whose IsBad is true is reverted. Otherwise each nonzero
        // Args value is a tag, and only bad conditions with that tag are reverted.
        var arg = new int[] { Args1, Args2, Args3 };
        if (arg[0] == 0)
        {
            mc.RevertCondition(s => s.IsBad());
        }
        else
        {
            for (int i = 0; i < arg.Length; i++)
            {
                if (arg[i] == 0) { continue; }
                // tag is declared inside the loop, so each lambda captures its own value rather
                // than a shared variable.
                var tag = (eStatusTag)arg[i];
                mc.RevertCondition(s => s.IsBad() && s.Tag == tag);
            }
        }
        // Condition effects are refreshed once, after all reverts, whichever branch ran.
        mc.UpdateConditionEffects();
    }
}
