/*
 * Applies a MonsterStatusDelayBarrier condition with no parameters to each inside-side target
 * returned by GetSkillTargetControllers. AppendDelayBarrier skips null or dead targets. It
 * brackets ApplyCondition with PushExecSkill and PopExecSkill on the target, so the two calls must
 * stay matched.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 味方パッシブスキル：負荷貯蓄バフ
/// 効果：36
/// 内容：ゲージによるペナルティを無視する
/// Args1
/// </summary>
public class EnemySkillDelayBarrier : MonsterSkillComponent
{
    public override int ID{ get{ return 5036;} }
	
	public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		List<MonsterController> controllerList = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside );

		foreach( MonsterController mc in controllerList )
		{
			AppendDelayBarrier( mc, actor );
		}
	}
	
	private void AppendDelayBarrier( MonsterController target, MonsterController actor )
	{
		if( target == null || target.IsDead() == true )
		{
			return;
		}
		
		target.PushExecSkill( this );
		
		// No fields are set on the status, and this skill does not read Args1.
		MonsterStatusDelayBarrier status = new MonsterStatusDelayBarrier();
		target.ApplyCondition( actor, status, false );
		
		target.PopExecSkill();
	}
}
