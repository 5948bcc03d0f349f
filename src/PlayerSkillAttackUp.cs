/// <summary>
/// 攻撃力UP
/// </summary>
public class PlayerSkillAttackUp : MonsterSkillComponent
{
    /// <summary>
    /// Targets are allies picked by SkillRange, and each is passed to Powerup with the actor as the
    /// condition's source.
    /// </summary>
    public override int ID { get { return 4010; } }

    public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
    {
        var targets = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
        foreach (var target in targets)
        {
            Powerup(target, actor);
        }
    }

    void Powerup(MonsterController mc, MonsterController actor)
    {
        // Null or dead targets are skipped before PushExecSkill runs, so every push here is
        // matched by the PopExecSkill below.
        if (mc != null && mc.IsAlive())
        {
            mc.PushExecSkill(this);
            // Args1 is read as a percent: Args1 = 130 gives a powerup Factor of 1.3.
            var factor = Args1 * 0.01f;
            var status = new MonsterStatusPowerup();
            status.Factor = factor;

            mc.ApplyCondition(actor, status, false);
            mc.PopExecSkill();
        }
    }
}
