/*
 * Applies a MonsterStatusGreaterDamageBarrier, with BarrierThreshold set to Args1, to each
 * inside-side target. AppendBarrier skips null or dead targets and wraps ApplyCondition in
 * PushExecSkill and PopExecSkill on the target.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敵パッシブスキル：大ダメージバリア
/// 効果：27
/// 内容：大きいダメージを軽減する。
/// Args1		:	足切り
/// Args2
/// </summary>	
public class EnemySkillGreaterDamageBarrier : MonsterSkillComponent
{
	public override int ID{ get{return 2007;}}
	
	public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		List<MonsterController> controllerList = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside );

		foreach( MonsterController mc in controllerList )
		{
			AppendBarrier( mc, actor );
		}
	}
	
	private void AppendBarrier( MonsterController target, MonsterController actor )
	{
		if( target == null || target.IsDead() == true )
		{
			return;
		}
		
		target.PushExecSkill( this );
		MonsterStatusGreaterDamageBarrier status = new MonsterStatusGreaterDamageBarrier();
		// Args1 is passed unchanged as the threshold value.
		status.BarrierThreshold = Args1;
		target.ApplyCondition( actor, status, false );
		target.PopExecSkill();
	}
}
