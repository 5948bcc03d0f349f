/*
 * Hits each living enemy in SkillRange for Args1 percent of that enemy's current HP. It then heals
 * the actor by Args2 percent of the total those hits come to after each target's defence. The
 * total is a float summed across all targets, and the single heal is applied only after the loop
 * ends.
 */
using UnityEngine;

/// <summary>
/// HP吸収率高めの攻撃。現在HPが基準。
/// </summary>
public class PlayerSkillGravityLifeSteal : MonsterSkillComponent
{
    public override int ID { get { return 1025; } }

    public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
    {
        var theftedTotal = 0.0f;
        var targets = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside);
        foreach (var target in targets)
        {
            if (target != null && target.IsAlive())
            {
                ShowPlayerAttackEffect(actor, target);
                // Damage scales with the target's current HP, not its max: 500 HP with Args1 = 20
                // gives 100 before Utility.RoundUp.
                var damage = (int)Utility.RoundUp(target.Status.RuntimeStatus.HP * ((float)(Args1) * 0.01f), 3);
                // A target with GravityBarrier set takes exactly 1, whatever its HP.
                if (target.StatusFactor.GravityBarrier) { damage = 1; }

                outsideTeam.PreDamage(damage, target.GetTeamIndex(), eAttackRange.Single, true);
                outsideTeam.Damage(target.GetTeamIndex(), eAttackRange.Single);

                // The heal pool adds the result of Utility.CalculateDamage with the target's
                // defence and the critical flag true, matching the true passed to PreDamage above.
                theftedTotal += Utility.CalculateDamage(damage, target.Status.RuntimeStatus.Defence, target.StatusFactor.DefenseFactor, true);
            }
        }

        var heal = (int)Utility.RoundUp(theftedTotal * ((float)(Args2) * 0.01f), 3);
        // A heal of zero skips the heal popup entirely, as when no target was alive.
        if (heal > 0)
        {
            actor.PreDamage(-heal, DamageEffectController.eDamageEffectType.Heal);
            actor.Damage();
        }
    }
}
