/// <summary>
/// 連撃
/// </summary>
public class PlayerSkillMultiAttack : MonsterSkillComponent
{
    public override int ID { get { return 1029; } }

    public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
    {
        // Targets are enemies picked by SkillRange. Damage is computed once before the loop, so
        // every hit on every target uses the same base.
        var targets = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside);

        var attack = (int)Utility.RoundUp(actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor, 3);
        // Args2 is a percent of effective attack: 400 attack with Args2 = 50 gives 200 per hit.
        var damage = (int)Utility.RoundUp(attack * ((float)(Args2) * 0.01f), 3);

        foreach (var target in targets)
        {
            // Args1 is the hit count per target, and 0 queues no hits while still showing the
            // effect. Each hit carries the actor's AttributePower and AppendAttribute.
            for (int i = 0; i < Args1; ++i)
            {
                var isCritical = Args3 == 1;
                outsideTeam.PreDamage(damage, actor.StatusFactor.AttributePower, actor.StatusFactor.AppendAttribute, target.GetTeamIndex(), eAttackRange.Single, isCritical);
                outsideTeam.Damage(target.GetTeamIndex(), eAttackRange.Single);
            }

            // The attack effect is shown once per target, after all its hits are queued.
            ShowPlayerAttackEffect(actor, target);
        }
    }
}
