/*
 * Deals damage in proportion to each outside-side target's runtime HP, skipping null or dead
 * targets. A target with GravityBarrier set takes exactly 1 instead.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敵アクティブスキル：重力ダメージ
/// 効果：4
/// 内容：相手味方に現在HPの○％ダメージを与える
/// Args1		:	現在HPの減少割合。100=スキルを使った段階で瀕死
/// Args2
/// </summary>
public class EnemySkillGravity : MonsterSkillComponent
{
	public override int ID{ get{ return 1004;} }
	
	public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		List<MonsterController> controllerList = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside );

		int row = 0;
		foreach( MonsterController mc in controllerList )
		{
			if( mc == null || mc.IsDead() == true )
			{
				continue;
			}
			row = mc.GetTeamIndex();
			// Runtime HP 500 and Args1=50 give 250. At Args1=100 the damage equals the full HP
			// value.
			int damage = (int)Utility.RoundUp( mc.Status.RuntimeStatus.HP * (Args1 * 0.01f) );
			if( mc.StatusFactor.GravityBarrier == true )
			{
				damage = 1;
			}
			// The fever flag is true for this skill.
			outsideTeam.PreDamage( damage, row, eAttackRange.Single, true );
			MonsterSkillComponent.ShowEnemyAttackEffects( actor, eAttackRange.Single, insideTeam, outsideTeam, row );
		}
	}
}
