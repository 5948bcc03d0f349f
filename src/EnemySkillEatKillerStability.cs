/*
 * Deals Args1 fixed damage to each outside-side target, plus Args2 for targets of the Eat tribe,
 * with Args3 equal to 1 setting the fever flag. The sum starts again from Args1 for every target,
 * so a bonus given to one target does not carry to the next.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敵アクティブスキル：食肉特効固定ダメージ
/// 効果：48
/// 内容：固定ダメージ
/// Args1		:	固定ダメージ
/// Args2		:	食肉に追加する固定ダメージ
/// Args3		:	FEVER可能か
/// </summary>
public class EnemySkillEatKillerStability : MonsterSkillComponent
{
	public override int ID{ get{return 1032;} }
	
	public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		int baseDamage = Args1;
		
		List<MonsterController> controllerList = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside );

		foreach( MonsterController mc in controllerList )
		{
			int scoreDamage = baseDamage;
			if( mc.Status.Tribe.Tribe == eMonsterTribe.Eat )
			{
				// Args1=80 and Args2=40 give 120 to an Eat target.
				scoreDamage += Args2;
			}
			
			bool fever = (Args3 == 1);
			outsideTeam.PreDamage( scoreDamage, mc.GetTeamIndex(), eAttackRange.Single, fever );
			MonsterSkillComponent.ShowEnemyAttackEffects( actor, eAttackRange.Single, insideTeam, outsideTeam, mc.GetTeamIndex() );
		}
		
	}
}
