/// <summary>
/// 瀕死回復と墓石からの復活
/// </summary>
public class PlayerSkillRecoveryAndRevive : MonsterSkillComponent
{
    public override int ID { get { return 3010; } }

    public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
    {
        var playerTeam = insideTeam as PlayerTeamController;
        // Every controller on the player team goes to Recovery with no SkillRange filtering, and
        // only MonsterCardController instances are acted on.
        foreach (var target in playerTeam.GetControllers())
        {
            Recovery(target);
        }

        // Then every grave stone is passed to DestroyGraveStone by its TargetUniqueIndex, whatever
        // its endurance.
        foreach (var target in playerTeam.GraveStoneList)
        {
            Revive(target.TargetUniqueIndex, playerTeam);
        }
    }

    void Recovery(MonsterController target)
    {
        if (target == null) { return; }
        // Controllers that are not MonsterCardController are skipped, since Recovery is called on
        // that type.
        var mc = target as MonsterCardController;
        if (mc == null) { return; }

        mc.Recovery();
    }

    void Revive(int uniqueIndex, PlayerTeamController playerTeam)
    {
        playerTeam.DestroyGraveStone(uniqueIndex);
    }
}
