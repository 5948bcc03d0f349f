/*
 * Deals Args1 fixed damage to each outside-side target, adding Args2 for targets of the Fish
 * tribe, with Args3 equal to 1 setting the fever flag.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敵アクティブスキル：フィッシュキラー固定ダメージ
/// 効果：11
/// 内容：固定ダメージ
/// Args1		:	固定ダメージ
/// Args2		:	フィッシュに追加する固定ダメージ
/// Args3		:	FEVER可能か
/// </summary>
public class EnemySkillFishKillerStability : MonsterSkillComponent
{
	public override int ID{ get{return 1013;} }
	
	public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		int baseDamage = Args1;
		int row = 0;
		
		List<MonsterController> controllerList = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside );

		foreach( MonsterController mc in controllerList )
		{
			// The value resets for each target: Args1=100 and Args2=30 give 130 to a fish and 100
			// to any other target.
			int damage = baseDamage;
			if( mc.Status.Tribe.Tribe == eMonsterTribe.Fish )
			{
				damage += Args2;
			}
			
			bool fever = (Args3 == 1);
			row = mc.GetTeamIndex();
			outsideTeam.PreDamage( damage, mc.GetTeamIndex(), eAttackRange.Single, fever );
			// Effects are shown on the same row that received PreDamage.
			MonsterSkillComponent.ShowEnemyAttackEffects( actor, eAttackRange.Single, insideTeam, outsideTeam, row );
		}
		
	}
}
