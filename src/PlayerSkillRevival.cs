/*
 * Revives player monsters by destroying their grave stones through DestroyGraveStone, considering
 * only stones with endurance above 0. SkillRange chooses among reviving every such stone, the
 * actor's own stone, or one picked at random.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// 墓石から復活
/// </summary>
public class PlayerSkillRevival : MonsterSkillComponent
{
    public override int ID { get { return 3002; } }

    public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
    {

        var playerTeam = insideTeam as PlayerTeamController;
        // Stones at 0 endurance are filtered out first. If none remain, the skill does nothing,
        // even for the self ranges.
        var graveStoneList = playerTeam.GraveStoneList.Where(g => g.GraveStoneEndurance > 0).ToList();
        if (graveStoneList.Count == 0)
        {
            return;
        }

        // The three all-covering ranges revive every filtered stone, the two self ranges revive
        // only the actor, and any other range revives one random stone.
        if (SkillRange == eSkillRange.All || SkillRange == eSkillRange.SelectAndAllInside || SkillRange == eSkillRange.InsideAll)
        {
            //全てのモンスターの墓石を復活
            foreach (var graveStone in graveStoneList)
            {
                // The loop runs over the ToList copy, so destroying stones does not change the
                // sequence being iterated.
                Revive(graveStone.TargetUniqueIndex, playerTeam);
            }
        }
        else if (SkillRange == eSkillRange.Self || SkillRange == eSkillRange.SelfAndAllOutside)
        {
            //使用したモンスター限定
            Revive(actor.UniqueIndex, playerTeam);
        }
        else
        {
            // This check reads the unfiltered list, but the early return already guarantees at
            // least one filtered stone, so the index below is always in range.
            if (playerTeam.GraveStoneList.Count > 0)
            {
                //ランダムで一体の墓石を復活
                int index = UnityEngine.Random.Range(0, graveStoneList.Count);
                Revive(graveStoneList[index].TargetUniqueIndex, playerTeam);
            }
        }
    }

    void Revive(int uniqueIndex, PlayerTeamController playerTeam)
    {
        playerTeam.DestroyGraveStone(uniqueIndex);
    }
}
