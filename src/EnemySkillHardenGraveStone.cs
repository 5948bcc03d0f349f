/*
 * Restores Args1 endurance to each grave stone in the opposing player team's GraveStoneList. No
 * monster targets or conditions are involved.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敵パッシブスキル：墓石強化
/// 効果：32
/// 内容：墓石の耐久を回復する
/// Args1		:	数
/// Args2
/// </summary>	
public class EnemySkillHardenGraveStone : MonsterSkillComponent
{
	public override int ID{ get{return 5017;}}
	
	public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		PlayerTeamController teamOutside = outsideTeam as PlayerTeamController;
		
		List<GimmickGraveStoneController> list = teamOutside.GraveStoneList;

		// An empty list leaves the loop with no effect.
		foreach( GimmickGraveStoneController ctrl in list )
		{
			ctrl.HealEndurance( Args1 );
		}
	}
}
