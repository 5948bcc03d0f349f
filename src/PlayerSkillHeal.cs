/// <summary>
/// 回復
/// </summary>
public class PlayerSkillHeal : MonsterSkillComponent
{
    public override int ID { get { return 3000; } }

    public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
    {
        var targets = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
        foreach (var target in targets)
        {
            // Each ally picked by SkillRange is handled on its own, and null or dead ones are
            // skipped inside Heal.
            Heal(target, insideTeam);
        }
    }

    void Heal(MonsterController mc, MonsterTeamController insideTeam)
    {
        if (mc == null || mc.IsDead())
        {
            return;
        }
        // Args1 is a flat HP amount. Zero is bumped to 1 so the skill still moves HP, and a
        // negative value turns the heal into HP loss.
        int damage = this.Args1;
        if (damage == 0)
        {
            damage = 1;
        }
        else if (damage < 0)
        {
            //減少HPと現在HPが等しくなるように調整
            var hp = mc.Status.RuntimeStatus.HP + damage;
            // A negative amount is capped so the target keeps 1 HP: with HP 30 and Args1 = -50, hp
            // is -20 and damage becomes -50 - (-21) = -29.
            damage = hp <= 0 ? damage - (hp - 1) : damage;
        }
        // PreDamage receives the negated amount, so a heal goes in as negative damage and shows
        // the Heal effect. A loss shows the Normal effect.
        var t = damage > 0 ? DamageEffectController.eDamageEffectType.Heal : DamageEffectController.eDamageEffectType.Normal;
        mc.PreDamage(-damage, t);
        mc.Damage();
    }
}
