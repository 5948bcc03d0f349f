/*
 * Scales the player team's remaining ball count by Args1 percent and applies the change as a
 * signed delta through AppendBallCount. Other team types are ignored.
 */
using UnityEngine;

/// <summary>
/// ボール補正
/// </summary>
public class PlayerSkillMultiplyBallCount : MonsterSkillComponent
{
    public override int ID { get { return 4043; } }

    public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
    {
        var playerTeam = insideTeam as PlayerTeamController;
        if (playerTeam == null) { return; }

        var newValue = Mathf.RoundToInt(playerTeam.RemainingBallCount * ((float)Args1 * 0.01f));
        // AppendBallCount takes a difference: 10 balls with Args1 = 150 rounds to 15, giving an
        // adjustment of +5, and Args1 = 50 gives -5.
        var adjustValue = newValue - playerTeam.RemainingBallCount;
        playerTeam.AppendBallCount(adjustValue);
    }
}
