/*
 * Destroys up to Args1 randomly chosen entries of the opposing player team's enabled drop item
 * list.
 */
using UnityEngine;

/// <summary>
/// 敵パッシブスキル：アイテムBOX破壊
/// 効果：30
/// 内容：生存アイテムBOXを破壊する
/// Args1		:	数
/// Args2
/// </summary>	
public class EnemySkillDestroyItemBox : MonsterSkillComponent
{
	public override int ID{ get{return 5013;}}
	
	public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		PlayerTeamController teamOutside = outsideTeam as PlayerTeamController;
		
		int itemCount = teamOutside.GetEnableDropItemList.Invoke().Count;
		// The number destroyed is capped by what exists: Args1=3 with 2 boxes destroys 2, and an
		// Args1 of 0 or less destroys none.
		int itemLimit = Mathf.Min( Args1, itemCount );
		
		for( int i=0; i<itemLimit; i++ )
		{
			// The list is re-read on each pass, and Unity's integer Random.Range leaves out its
			// upper bound, so the index falls within the list as it stands at that moment.
			int index = Random.Range( 0, teamOutside.GetEnableDropItemList.Invoke().Count );
			teamOutside.DestroyDropItem.Invoke( index );
		}
	}
}
