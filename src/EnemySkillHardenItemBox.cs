/*
 * Restores Args1 endurance to each entry returned by the opposing player team's
 * GetEnableDropItemList delegate.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敵パッシブスキル：アイテムBOX強化
/// 効果：31
/// 内容：生存アイテムBOXの耐久を回復する
/// Args1		:	数
/// Args2
/// </summary>	
public class EnemySkillHardenItemBox : MonsterSkillComponent
{
	public override int ID{ get{return 5014;}}
	
	public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		PlayerTeamController teamOutside = outsideTeam as PlayerTeamController;
		// Items that are not in the returned list are not healed.
		List<DropItemController> itemList = teamOutside.GetEnableDropItemList.Invoke();

		foreach( DropItemController dic in itemList )
		{
			dic.HealEndurance( Args1 );
		}
	}
}
