/*
 * Attacks each living enemy in SkillRange for Args1 percent of the actor's effective attack. It
 * then heals the actor by Args2 percent of the total damage left after each target's defence. When
 * Args3 equals 1, every hit is critical, and the one heal comes after all targets are processed.
 */
using UnityEngine;

/// <summary>
/// HP吸収率高めの攻撃
/// </summary>
public class PlayerSkillLifeSteal : MonsterSkillComponent
{
    public override int ID { get { return 1001; } }

    public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
    {
        var theftedTotal = 0;
        var targets = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside);
        foreach (var target in targets)
        {
            if (target != null && target.IsAlive())
            {
                // Effective attack is runtime Attack times AttackFactor: 200 attack with a 1.5
                // factor gives 300, and Args1 = 120 then gives 360.
                var attack = (int)Utility.RoundUp(actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor, 3);
                var damage = (int)Utility.RoundUp(attack * ((float)(Args1) * 0.01f), 3);

                var isCritical = Args3 == 1;
                ShowPlayerAttackEffect(actor, target);
                outsideTeam.PreDamage(damage, target.GetTeamIndex(), eAttackRange.Single, isCritical);
                outsideTeam.Damage(target.GetTeamIndex(), eAttackRange.Single);

                // damage is overwritten with the defence-adjusted value only to feed the heal
                // pool, because the hit itself was already queued with the raw amount.
                damage = Utility.CalculateDamage(damage, target.Status.RuntimeStatus.Defence, target.StatusFactor.DefenseFactor, isCritical);
                theftedTotal += damage;
            }
        }

        var heal = (int)Utility.RoundUp(theftedTotal * ((float)(Args2) * 0.01f), 3);

        // Unlike the current-HP variant, the heal is pushed even when the total is 0.
        actor.PreDamage(-heal, DamageEffectController.eDamageEffectType.Heal);
        actor.Damage();
    }
}
