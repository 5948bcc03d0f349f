using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Converts every enabled drop item on the player's team to one type; Args1 of 4 or more means
/// Random.
/// </summary>
public class EnemySkillChangeItemBoxType : MonsterSkillComponent
{
    public override int ID
    {
        get { return 5015; }
    }

	public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
    {
        PlayerTeamController playerTeam = outsideTeam as PlayerTeamController;
        List<DropItemController> dropItems = playerTeam.GetEnableDropItemList();
        DropItemModel.eDropItemType toType = Args1 < 4 ? ( DropItemModel.eDropItemType )Args1 : DropItemModel.eDropItemType.Random;
        // Iterates over a copy because ChangeDropItemType may alter the list being walked.
        foreach ( DropItemController dropItem in dropItems.ToArray() )
        {
            playerTeam.ChangeDropItemType( dropItem, toType );
        }
	}
}
