/*
 * Deals Args1 percent of the actor's buffed attack to each outside-side target. Targets whose
 * tribe is Fish take an extra Args2 percent of the same raw attack.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敵アクティブスキル：フィッシュキラー％ダメージ
/// 効果：10
/// 内容：％ダメージ
/// Args1		:	素の攻撃力に対する%ダメージ
/// Args2		:	フィッシュに追加するパーセンテージ
/// Args3		:	FEVER可能か
/// </summary>
public class EnemySkillFishKillerPer : MonsterSkillComponent
{
	public override int ID{ get{return 1012;} }
	
	public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		int rawDamage = (int)Utility.RoundUp( actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor );
		// Attack 300 with factor 1.0 and Args1=50 give 150.
		int baseDamage = (int)Utility.RoundUp( rawDamage * (Args1 * 0.01f) );
		
		int row = 0;
		
		List<MonsterController> controllerList = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside );

		foreach( MonsterController mc in controllerList )
		{
			int damage = baseDamage;
			if( mc.Status.Tribe.Tribe == eMonsterTribe.Fish )
			{
				// The bonus is rounded on its own: raw 300 and Args2=20 add 60, so a fish takes
				// 210.
				damage += (int)Utility.RoundUp( rawDamage * (Args2 * 0.01f) );
			}
			
			bool fever = (Args3 == 1);
			row = mc.GetTeamIndex();
			// row and the index passed here are the same team index.
			outsideTeam.PreDamage( damage, mc.GetTeamIndex(), eAttackRange.Single, fever );
			MonsterSkillComponent.ShowEnemyAttackEffects( actor, eAttackRange.Single, insideTeam, outsideTeam, row );
		}
		
	}
}
