/*
 * Heals each inside-side target by Args1 HP, expressed as negative damage sent through the team.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敵パッシブスキル：回復
/// 効果：6
/// 内容：対象のHPを回復する
/// Args1		:	回復するHPの固定値
/// Args2
/// </summary>
public class EnemySkillHeal : MonsterSkillComponent
{
	public override int ID{ get{return 3000;} }
	
	public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		List<MonsterController> controllerList = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside );

		foreach( MonsterController mc in controllerList )
		{
			// PreDamage with -Args1 is followed by Damage on the same row, so Args1=50 yields -50;
			// the fever flag here is true.
			insideTeam.PreDamage( -Args1, mc.GetTeamIndex(), eAttackRange.Single, true );
			insideTeam.Damage( mc.GetTeamIndex(), eAttackRange.Single );
		}
	}
}
