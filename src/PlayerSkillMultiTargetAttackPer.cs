/// <summary>
/// ランダム対象に複数回攻撃
/// </summary>
public class PlayerSkillMultiTargetAttackPer : MonsterSkillComponent
{
    public override int ID { get { return 1027; } }

    public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
    {
        // Damage per hit is fixed before the loop at Args2 percent of Attack times AttackFactor.
        var attack = (int)Utility.RoundUp(actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor, 3);
        var damage = (int)Utility.RoundUp(attack * ((float)(Args2) * 0.01f), 3);
        
        // There are Args1 hits, and each draws a fresh random target from the living enemies, so
        // one enemy can be hit several times.
        for (int i = 0; i < Args1; ++i)
        {
            // The living list is read again on every pass, and once it is empty the remaining hits
            // are dropped.
            var targets = outsideTeam.AlivedMonsterList;
            if (targets.Count <= 0) { break; }

            var index = UnityEngine.Random.Range(0, targets.Count);
            var targetIndx = targets[index].GetTeamIndex();

            ShowPlayerAttackEffect(actor, targets[index]);

            // When Args3 equals 1, every hit is critical.
            var isCritical = Args3 == 1;
            outsideTeam.PreDamage(damage, targetIndx, eAttackRange.Single, isCritical);
            outsideTeam.Damage(targetIndx, eAttackRange.Single);
        }
    }
}
