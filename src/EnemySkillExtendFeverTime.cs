/*
 * Applies a MonsterStatusFeverTime condition, with ExtendTime set to Args1, to each inside-side
 * target. ExtendFeverTime skips null or dead targets and wraps ApplyCondition in PushExecSkill and
 * PopExecSkill on the target.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敵パッシブスキル：FEVERタイム延長
/// 効果：29
/// 内容：FEVERが延長される
/// Args1		:	延長ターン数
/// Args2
/// </summary>	
public class EnemySkillExtendFeverTime : MonsterSkillComponent
{
	public override int ID{ get{return 5031;}}
	
	public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		List<MonsterController> controllerList = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside );

		foreach( MonsterController mc in controllerList )
		{
			ExtendFeverTime( mc, actor );
		}
	}
	
	private void ExtendFeverTime( MonsterController target, MonsterController actor )
	{
		if( target == null || target.IsDead() == true )
		{
			return;
		}
		
		target.PushExecSkill( this );
		
		MonsterStatusFeverTime status = new MonsterStatusFeverTime();
		// Args1 is copied as it is, and no range check is done here.
		status.ExtendTime = Args1;
		target.ApplyCondition( actor, status, false );
		
		target.PopExecSkill();
	}
}
