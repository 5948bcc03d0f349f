/*
 * Applies a MonsterStatusGravityBarrier condition with no parameters to each inside-side target,
 * with the actor as the source.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敵償却スキル：重力バリア
/// 効果：21
/// 内容：自身に重力によるペナルティを無視する
/// 				   内部例：発生まで=0 / 成功率=100 / 1 / バフ拡縮範囲=0 / 消費ターン数=3
/// Args1
/// Args2
/// </summary>	
public class EnemySkillGravityBarrier : MonsterSkillComponent
{
	public override int ID{ get{return 2009;}}
	
	public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		List<MonsterController> controllerList = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside );

		foreach( MonsterController mc in controllerList )
		{
			AppendGravityBarrier( actor, mc );
		}
	}
	
	/// <summary>
	/// The argument order is actor first and target second, the reverse of the similar helpers in
	/// these skills.
	/// </summary>
	private void AppendGravityBarrier( MonsterController actor, MonsterController target )
	{
		// Unlike those helpers, a null actor also stops the call, before any push.
		if( actor == null || target == null || target.IsDead() == true )
		{
			return;
		}
		
		target.PushExecSkill( this );
		MonsterStatusGravityBarrier status = new MonsterStatusGravityBarrier();
		target.ApplyCondition( actor, status, false );
		target.PopExecSkill();
	}
}
