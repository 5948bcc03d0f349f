/*
 * Applies a MonsterStatusForceBallCount condition, with BallCount set to Args1, to each target on
 * the outside side. That is the opposing team, unlike the buffs here that target the inside team.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敵パッシブスキル：ボール強制
/// 効果：26
/// 内容：ボールの強制
/// Args1		:	個数
/// Args2
/// </summary>	
public class EnemySkillForceBallCount : MonsterSkillComponent
{
	public override int ID{ get{return 5024;}}
	
	public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		List<MonsterController> controllerList = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside );

		foreach( MonsterController mc in controllerList )
		{
			ForceBallCount( mc, actor );
		}
	}
	
	/// <summary>
	/// Null or dead targets return before PushExecSkill, so PopExecSkill is only reached after a
	/// matching push.
	/// </summary>
	private void ForceBallCount( MonsterController target, MonsterController actor )
	{
		if( target == null || target.IsDead() == true )
		{
			return;
		}
		
		target.PushExecSkill( this );
		
		MonsterStatusForceBallCount status = new MonsterStatusForceBallCount();
		status.BallCount = Args1;
		target.ApplyCondition( actor, status, false );
		
		target.PopExecSkill();
	}
}
