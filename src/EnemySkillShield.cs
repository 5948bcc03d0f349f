/*
 * Applies a MonsterStatusSuperShield, with Factor set to Args1 percent, to each live inside-side
 * target, wrapping ApplyCondition in PushExecSkill and PopExecSkill.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敵パッシブスキル：シールド
/// 効果：9
/// 内容：シールドを発生させる
/// 				   内部例：発生まで=20 / 成功率=100 / 1 / バフ拡縮範囲=0 / 消費ターン数=unlimited
/// Args1		:	パーセント（防御力の、30％シールドを張る）
/// Args2
/// </summary>	
public class EnemySkillShield : MonsterSkillComponent
{
	public override int ID{ get{return 2002;}}
	
	public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		List<MonsterController> controllerList = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside );

		foreach( MonsterController mc in controllerList )
		{
			AppendShield( mc, actor );
		}
	}
	
	private void AppendShield( MonsterController mc, MonsterController actor )
	{
		// Null or not-alive targets return before the push.
		if( mc == null || mc.IsAlive() == false )
		{
			return;
		}
		mc.PushExecSkill( this );
		MonsterStatusSuperShield status = new MonsterStatusSuperShield();
		// Args1=30 gives 0.3.
		status.Factor = Args1 * 0.01f;
		mc.ApplyCondition( actor, status, false );
		mc.PopExecSkill();
	}
}
