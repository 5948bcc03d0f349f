/// <summary>
/// 墓石数に比例して%回復
/// </summary>
public class PlayerSkillHealGraveStoneCount : MonsterSkillComponent
{
    public override int ID { get { return 3007; } }

    public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
    {
        
        PlayerTeamController playerTeam = insideTeam as PlayerTeamController;
        // Grave stones exist only on a PlayerTeamController, so any other team type, or a count of
        // zero, ends the skill before targeting.
        if (playerTeam == null) { return; }

        var graveStoneCount = playerTeam.GetGraveStoneCount();
        if (graveStoneCount <= 0) { return; }

        var targets = GetSkillTargetControllers(actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside);
        foreach (var target in targets)
        {
            Heal(target, graveStoneCount);
        }
    }

    void Heal(MonsterController target, int stoneCount)
    {
        if (target == null || target.IsDead()) { return; }
        
        // The heal is Args1 percent of max HP per stone: MasterStatus.HP 1000 with Args1 = 5 and 3
        // stones gives 150 before Utility.RoundUp.
        var damage = (int)Utility.RoundUp(target.Status.MasterStatus.HP * (Args1 * 0.01f) * stoneCount, 3);
        
        // The amount is negated because PreDamage treats negative damage as healing.
        target.PreDamage(-damage, DamageEffectController.eDamageEffectType.Heal);
        target.Damage();
    }
}
