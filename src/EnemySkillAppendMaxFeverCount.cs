/*
 * Raises the player team's OnAddFeverThreshold event with Args1. Nothing happens when there is no
 * subscriber, and outsideTeam is expected to be a PlayerTeamController.
 */
using UnityEngine;

public class EnemySkillAppendMaxFeverCount : MonsterSkillComponent
{
    public override int ID
    {
        get { return 5016; }
    }

    public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
    {
        PlayerTeamController playerTeam = outsideTeam as PlayerTeamController;
        
        if( playerTeam.OnAddFeverThreshold != null )
        {
            playerTeam.OnAddFeverThreshold.Invoke( Args1 );
        }
    }
}
