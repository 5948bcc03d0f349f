/*
 * Deals the actor's buffed attack, scaled by a random percentage between Args1 and Args2, to each
 * outside-side target. Each target gets its own roll, and the fever flag is false.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敵アクティブスキル：乱数の攻撃
/// 効果：5
/// 内容：乱数を含んだ攻撃を味方ランダムに与える。
/// Args1		:	乱数の下限（パーセント）
/// Args2		:	乱数の上限（パーセント）
/// </summary>
public class EnemySkillRandomDamage : MonsterSkillComponent
{
	public override int ID{ get{return 1005;} }
	
	public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		int baseDamage = (int)Utility.RoundUp( actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor );
		int row = 0;
		
		List<MonsterController> controllerList = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside );
		
		foreach( MonsterController mc in controllerList )
		{
			// Unity's integer Random.Range leaves out its upper bound, so the +1 makes Args2
			// reachable. For example, 80 and 120 roll from 80 to 120, giving 0.8 to 1.2 before
			// Utility.RoundUp.
			float fluctuate = Utility.RoundUp( (Random.Range( Args1, Args2+1 ) * 0.01f) );
			int damage = (int)Utility.RoundUp( baseDamage * fluctuate );
			
			row = mc.GetTeamIndex();
			// Each target's damage comes from its own roll, so targets can take different amounts.
			outsideTeam.PreDamage( damage, row, eAttackRange.Single, false );
			MonsterSkillComponent.ShowEnemyAttackEffects( actor, eAttackRange.Single, insideTeam, outsideTeam, row );
		}
	}
}
