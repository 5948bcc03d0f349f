/*
 * Deals Args1 as fixed damage to each outside-side target, ignoring the actor's attack and the
 * target's HP, with the fever flag passed to PreDamage set to false. Each target's row comes from
 * its team index, and attack effects are shown on that row after PreDamage.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敵アクティブスキル：貫通ダメージ(固定値)
/// 効果：3
/// 内容：HPと基本攻撃力を考慮しない固定値のダメージを敵地味方に直接与える。
/// Args1		:	固定のダメージ
/// Args2
/// </summary>
public class EnemySkillDirectStabilityAttack : MonsterSkillComponent
{
	public override int ID{ get{return 1003;} }
	
	public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		int baseDamage = Args1;
		int row = 0;
		
		List<MonsterController> controllerList = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside );

		foreach( MonsterController mc in controllerList )
		{
			row = mc.GetTeamIndex();
			outsideTeam.PreDamage( baseDamage, row, eAttackRange.Single, false );
			MonsterSkillComponent.ShowEnemyAttackEffects( actor, eAttackRange.Single, insideTeam, outsideTeam, row );
		}
		
	}
}
