/*
 * Spawns Args1 item boxes for the player team at the actor's MonsterBasePosition, all of the type
 * chosen by Args2. An Args1 of zero or less spawns none. outsideTeam is expected to be a
 * PlayerTeamController, since the cast result is used directly.
 */
using UnityEngine;

public class EnemySkillAppearanceOfItemBox : MonsterSkillComponent
{
    public override int ID
    {
        get { return 5035; }
    }
    
    public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
    {
        PlayerTeamController playerTeam = outsideTeam as PlayerTeamController;
        for ( int i = 0; i < Args1; i++ )
        {
            // Values of 4 and above fall back to Random; only values below 4 are cast directly.
            DropItemModel.eDropItemType type = Args2 < 4 ? (DropItemModel.eDropItemType)Args2 : DropItemModel.eDropItemType.Random;            
            playerTeam.CreateItemBox( actor.MonsterBasePosition, type );
        }
    }

}
