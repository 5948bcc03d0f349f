/*
 * Deals a percentage of the actor's buffed attack, scaled by the opposing player team's fever
 * stock rate, to each outside-side target. Damage is computed once before the loop, so all targets
 * take the same amount. Each target gets PreDamage and then ShowEnemyAttackEffects on its team
 * row. Nothing happens if the outside team is not a PlayerTeamController.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敵アクティブスキル：％ダメージFEVERボーナス
/// 効果：46
/// 内容：％ダメージ
/// 			 FEVERストックによるボーナスがあります
/// Args1		:	素の攻撃力に対する何パーセントかを指定する
/// Args2
/// 
/// 通常攻撃←→通常攻撃スキルMasterStatus.Attack→RuntimeStatus.Atack(バフ)
/// </summary>
public class EnemySkillDirectAttackFeverStock : MonsterSkillComponent
{
	public override int ID{ get{return 1030;} }
	
	public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		PlayerTeamController teamOut = outsideTeam as PlayerTeamController;
		if( teamOut == null )
		{
			return;
		}
		
		float bonus = teamOut.GetFeverStockRate();
		if( teamOut.IsFeverTime() == true )
		{
			// During fever time the stock rate is ignored and the full percentage applies.
			bonus = 1.0f;
		}
		
		int baseDamage = (int)Utility.RoundUp( actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor );
		// Attack 200 with an attack factor of 1.0 gives a base of 200. Args1=150 and a bonus of
		// 0.5 then give 150.
		int damage = (int)Utility.RoundUp( baseDamage * (Args1 * 0.01f) * bonus );
		
		List<MonsterController> controllerList = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside );

		foreach( MonsterController mc in controllerList )
		{
			// Args3 equal to 1 sets the fever flag passed to PreDamage.
			bool fever = (Args3 == 1);
			outsideTeam.PreDamage( damage, mc.GetTeamIndex(), eAttackRange.Single, fever );
			MonsterSkillComponent.ShowEnemyAttackEffects( actor, eAttackRange.Single, insideTeam, outsideTeam, mc.GetTeamIndex() );
		}
		
	}
}
