/// <summary>
/// %回復
/// </summary>
public class PlayerSkillHealPer : MonsterSkillComponent
{
    public override int ID { get { return 3001; } }

    public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
    {
        var targets = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
        foreach (var target in targets)
        {
            Heal(target, insideTeam);
        }
    }

    void Heal(MonsterController mc, MonsterTeamController insideTeam)
    {
        if (mc == null || mc.IsDead())
        {
            return;
        }
        // The amount is Args1 percent of max HP (MasterStatus), so 800 max HP with Args1 = 25
        // gives 200 regardless of current HP.
        int damage = (int)Utility.RoundUp(mc.Status.MasterStatus.HP * (Args1 * 0.01f), 3);
        // A rounded 0 becomes 1 so a small percentage still heals something.
        if (damage == 0)
        {
            damage = 1;
        }
        else if (damage < 0)
        {
            //減少HPと現在HPが等しくなるように調整
            var hp = mc.Status.RuntimeStatus.HP + damage;
            // A negative percent is capped against current HP: with 40 HP and a computed -100, hp
            // is -60 and damage becomes -100 - (-61) = -39, leaving 1 HP.
            damage = hp <= 0 ? damage - (hp - 1) : damage;
        }
        // PreDamage gets the negated amount, so a positive value heals with the Heal effect.
        var t = damage > 0 ? DamageEffectController.eDamageEffectType.Heal : DamageEffectController.eDamageEffectType.Normal;
        mc.PreDamage(-damage, t);
        mc.Damage();
    }
}
