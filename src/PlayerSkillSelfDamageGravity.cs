/// <summary>
/// 現在HP依存の減少HP
/// </summary>
public class PlayerSkillSelfDamageGravity : MonsterSkillComponent
{
    public override int ID { get { return 3003; } }

    public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
    {
        // Targets are allies picked by SkillRange, and each living one loses a share of its own
        // current HP.
        var targets = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
        foreach (var target in targets)
        {
            Damage(target, insideTeam);
        }
    }

    void Damage(MonsterController mc, MonsterTeamController insideTeam)
    {
        if (mc == null || mc.IsDead())
        {
            return;
        }
        // Damage is Args1 percent of current HP: 300 HP with Args1 = 40 gives 120.
        int damage = (int)Utility.RoundUp(mc.Status.RuntimeStatus.HP * (Args1 * 0.01f), 3);
        // A target with GravityBarrier set takes exactly 1.
        if (mc.StatusFactor.GravityBarrier) { damage = 1; }

        if (damage > 0)
        {
            //減少HPと現在HPが等しくなるように調整
            var hp = mc.Status.RuntimeStatus.HP - damage;
            // A hit that would reach 0 or below is cut to leave 1 HP: 50 HP with a computed 60
            // gives hp -10, and damage becomes 60 + (-11) = 49.
            damage = hp <= 0 ? damage + (hp - 1) : damage;
        }
        // A negative Args1 gives a negative value, which is shown as a heal and passed to
        // PreDamage unchanged.
        var t = damage >= 0 ? DamageEffectController.eDamageEffectType.Normal : DamageEffectController.eDamageEffectType.Heal;
        mc.PreDamage(damage, t);

        mc.Damage();
    }
}
