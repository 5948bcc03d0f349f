/*
 * Deals Args1 fixed damage to each outside-side target and adds Args2 when the target's tribe is
 * Dragon. For example, 100 and 50 give 150 to a dragon and 100 to others. Args3 equal to 1 sets
 * the fever flag for PreDamage, and the attack effects follow on the target's row.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敵アクティブスキル：ドラゴンキラー固定ダメージ
/// 効果：18
/// 内容：固定ダメージ
/// Args1		:	固定ダメージ
/// Args2		:	ドラゴンに追加する固定ダメージ
/// Args3		:	FEVER可能か
/// </summary>
public class EnemySkillDragonKillerStability : MonsterSkillComponent
{
	public override int ID{ get{return 1017;} }
	
	public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		int row = 0;
		int baseDamage = Args1;
		
		
		List<MonsterController> controllerList = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside );

		foreach( MonsterController mc in controllerList )
		{
			// damage starts again from baseDamage for each target, so a dragon bonus does not
			// carry over to later targets.
			int damage = baseDamage;
			if( mc.Status.Tribe.Tribe == eMonsterTribe.Dragon )
			{
				damage += Args2;
			}
			
			bool fever = (Args3 == 1);
			row = mc.GetTeamIndex();
			outsideTeam.PreDamage( damage, row, eAttackRange.Single, fever );
			MonsterSkillComponent.ShowEnemyAttackEffects( actor, eAttackRange.Single, insideTeam, outsideTeam, row );
		}
		
	}
}
