/*
 * Deals Args1 percent of the actor's attack, after its attack factor, to each outside-side target
 * as single-row damage with the fever flag false. The amount is computed once before the loop and
 * is the same for every target.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敵アクティブスキル：貫通ダメージ
/// 効果：2
/// 内容：HPと基本攻撃力を考慮しないパーセントダメージを敵地味方に直接与える。
/// Args1		:	素の攻撃力に対する何パーセントかを指定する
/// Args2
/// 
/// 通常攻撃←→通常攻撃スキルMasterStatus.Attack→RuntimeStatus.Atack(バフ)
/// </summary>
public class EnemySkillDirectAttackPer : MonsterSkillComponent
{
	public override int ID{ get{return 1002;} }
	
	public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		int row = 0;
		int baseDamage = (int)Utility.RoundUp( actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor );
		// There are two roundings: attack 250 with factor 1.2 gives a base of 300, and Args1=50
		// then gives 150.
		int damage = (int)Utility.RoundUp( baseDamage * (Args1 * 0.01f) );
		
		
		List<MonsterController> controllerList = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside );

		foreach( MonsterController mc in controllerList )
		{
			row = mc.GetTeamIndex();
			// PreDamage comes before ShowEnemyAttackEffects for the same row.
			outsideTeam.PreDamage( damage, row, eAttackRange.Single, false );
			MonsterSkillComponent.ShowEnemyAttackEffects( actor, eAttackRange.Single, insideTeam, outsideTeam, row );
		}
		
	}
}
