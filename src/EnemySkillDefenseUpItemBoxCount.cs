/*
 * Raises allied targets' defence in a straight line with the number of entries in the opposing
 * player team's enabled drop item list. ExecSkill counts that list once through the
 * GetEnableDropItemList delegate. DefenseUp then applies a MonsterStatusDefence to each live
 * inside-side target, inside a push and pop of this skill.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敵パッシブスキル：防御アップ（生存アイテムBOXに比例）
/// 効果：14
/// 内容：生存アイテムBOXの数に比例して味方の防御力を上げる
/// 内部例：発生まで=0 / 成功率=100 / 1 / バフ拡縮範囲=0 / 消費ターン数=unlimited
/// Args1		:	パーセント
/// </summary>	
public class EnemySkillDefenseUpItemBoxCount : MonsterSkillComponent
{
	public override int ID{ get{return 2003;}}
	
	public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		// 生存アイテムBOXの生存リストを参照する
		PlayerTeamController teamOutside = outsideTeam as PlayerTeamController;
		// The count is taken once before the loop, so every target gets the same factor.
		int boxCount = teamOutside.GetEnableDropItemList.Invoke().Count;
		
		List<MonsterController> controllerList = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside );

		foreach( MonsterController mc in controllerList )
		{
			DefenseUp( mc, boxCount, actor );
		}
	}
	
	private void DefenseUp( MonsterController mc, int boxCount, MonsterController actor )
	{
		if( mc == null || mc.IsAlive() == false )
		{
			return;
		}
		mc.PushExecSkill( this );
		MonsterStatusDefence status = new MonsterStatusDefence();
		// Args1=5 with 4 boxes gives (100+20)*0.01 = 1.2, and no boxes gives 1.0.
		status.Factor = (100+(Args1*boxCount)) * 0.01f;
		mc.ApplyCondition( actor, status, false );
		mc.PopExecSkill();
	}
}
