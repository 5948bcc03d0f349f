/*
 * Deals a flat base plus a bonus for each box in the opposing player team's enabled drop item list
 * to each outside-side target. The sum is computed once. It is applied to each target's row
 * through PreDamage, followed by the attack effects for that row.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敵アクティブスキル：％生存アイテムBOXダメージ
/// 効果：43
/// 内容：生存アイテムBOXが多いほどダメージが上昇。
/// Args1		:	素ダメージ
/// Args2		:	生存アイテムBOXによる上乗せ値
/// </summary>
public class EnemySkillDirectAttackItemBoxCount : MonsterSkillComponent
{
	public override int ID{ get{return 1023;} }
	
	public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		int row = insideTeam.Selecter.GetTargetIndex( actor );
		
		PlayerTeamController teamOut = outsideTeam as PlayerTeamController;
		int leftBoxCount = teamOut.GetEnableDropItemList.Invoke().Count;
		// Args1=100, Args2=20 and 3 boxes give 100 + 20*3 = 160.
		int damage = Args1 + (Args2 * leftBoxCount);
		
		List<MonsterController> controllerList = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside );

		foreach( MonsterController mc in controllerList )
		{
			// Args3 equal to 1 marks the damage as fever-capable.
			bool fever = (Args3 == 1);
			// row is reassigned to the target's own team index before it is used.
			row = mc.GetTeamIndex();
			outsideTeam.PreDamage( damage, row, eAttackRange.Single, fever );
			MonsterSkillComponent.ShowEnemyAttackEffects( actor, eAttackRange.Single, insideTeam, outsideTeam, row );
		}
		
	}
}
