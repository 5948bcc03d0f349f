/*
 * Removes Args1 fever points from the player team by passing -Args1 to ChargeFeverPoint.
 * outsideTeam is expected to be a PlayerTeamController.
 */
using UnityEngine;

public class EnemySkillDecreaseFeverCount : MonsterSkillComponent
{
    public override int ID
    {
        get { return 5012; }
    }

    public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
    {
        PlayerTeamController playerTeam = outsideTeam as PlayerTeamController;
        playerTeam.ChargeFeverPoint( -Args1 );
    }
}
