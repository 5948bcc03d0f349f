/*
 * Restores endurance by Args1 on the player team's grave stones. SkillRange decides whether every
 * stone is restored or only one picked at random.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// 墓石を耐久値回復
/// </summary>
public class PlayerSkillHardenGraveStone : MonsterSkillComponent
{
    public override int ID { get { return 4033; } }

    public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
    {

        var playerTeam = insideTeam as PlayerTeamController;
        var graveStoneList = playerTeam.GraveStoneList;
        // Returning on an empty list keeps the random branch from indexing an empty list.
        if (graveStoneList.Count == 0)
        {
            return;
        }

        // The three all-covering ranges restore every stone, and any other SkillRange falls
        // through to a single random stone.
        if (SkillRange == eSkillRange.All || SkillRange == eSkillRange.SelectAndAllInside || SkillRange == eSkillRange.InsideAll)
        {
            //全ての墓石の耐久値を回復
            foreach (var graveStone in graveStoneList)
            {
                graveStone.HealEndurance(Args1);
            }
        }
        else
        {
            //ランダムで一つの墓石の耐久値を回復
            int index = UnityEngine.Random.Range(0, graveStoneList.Count);
            // The int overload of Random.Range excludes its upper bound, so index stays within 0
            // to Count - 1.
            graveStoneList[index].HealEndurance(Args1);
        }
    }
}
