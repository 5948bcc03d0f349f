/*
 * Deals Args1 percent of the actor's buffed attack to each outside-side target. Targets whose
 * tribe is Eat take an extra Args2 percent.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敵アクティブスキル：食肉特効％ダメージ
/// 効果：47
/// 内容：％ダメージ
/// Args1		:	素の攻撃力に対する%ダメージ
/// Args2		:	食肉に追加するパーセンテージ
/// Args3		:	FEVER可能か
/// </summary>
public class EnemySkillEatKillerPer : MonsterSkillComponent
{
	public override int ID{ get{return 1031;} }
	
	public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		// Here baseDamage is the unscaled attack times the attack factor, and damage is the Args1
		// share of it.
		int baseDamage = (int)Utility.RoundUp( actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor );
		int damage = (int)Utility.RoundUp( baseDamage * (Args1 * 0.01f) );
		
		List<MonsterController> controllerList = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside );

		foreach( MonsterController mc in controllerList )
		{
			// The value is copied for each target, so the bonus never builds up across targets.
			int scoreDamage = damage;
			if( mc.Status.Tribe.Tribe == eMonsterTribe.Eat )
			{
				// The bonus comes from baseDamage, not damage: a base of 200, Args1=100 and
				// Args2=50 give 300 against Eat and 200 otherwise.
				scoreDamage += (int)Utility.RoundUp( baseDamage * (Args2 * 0.01f) );
			}
			
			bool fever = (Args3 == 1);
			outsideTeam.PreDamage( scoreDamage, mc.GetTeamIndex(), eAttackRange.Single, fever );
			MonsterSkillComponent.ShowEnemyAttackEffects( actor, eAttackRange.Single, insideTeam, outsideTeam, mc.GetTeamIndex() );
		}
		
	}
}
