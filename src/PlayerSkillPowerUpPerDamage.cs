/*
 * Gives allies in SkillRange an attack powerup that grows with how much HP the actor has lost. The
 * lost fraction is computed once from the actor's max and current HP. Each living target then
 * receives a MonsterStatusPowerup whose factor runs from 1 at full HP toward Args1 percent as HP
 * nears zero.
 */
using UnityEngine;

/// <summary>
/// HPが減るにつれ攻撃力UP
/// </summary>
public class PlayerSkillPowerUpPerDamage : MonsterSkillComponent
{
    public override int ID { get { return 4042; } }

    public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
    {
        var targets = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
        var actorHP = actor.Status.MasterStatus.HP;
        var actorCurrentHP = actor.Status.RuntimeStatus.HP;
        // damagedRate is the lost share of max HP: 1000 max with 250 current gives 0.75. The
        // clamp's lower bound stops it going negative when current exceeds max.
        var damagedRate = (actorHP - actorCurrentHP) / (float)actorHP;
        damagedRate = Mathf.Clamp(damagedRate, 0f, 100f);

        foreach (var target in targets)
        {
            AttackUp(target, damagedRate, actor);
        }
    }

    void AttackUp(MonsterController mc, float damagedRate, MonsterController actor)
    {
        if (mc == null || mc.IsDead())
        {
            return;
        }

        mc.PushExecSkill(this);

        var status = new MonsterStatusPowerup();
        // The factor is 1 plus the bonus part of Args1, scaled by damagedRate. For example, Args1
        // = 200 gives a base of 1.0, and with 0.75 lost the factor is 1.75.
        var baseFactor = Args1 * 0.01f - 1f;
        var factor = baseFactor * damagedRate;
        status.Factor = 1 + factor;

        mc.ApplyCondition(actor, status, false);
        mc.PopExecSkill();
    }
}
