/*
 * Deals Args1 percent of the actor's buffed attack to each outside-side target. Targets whose
 * tribe is Dragon take an extra Args2 percent.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敵アクティブスキル：ドラゴンキラー％ダメージ
/// 効果：17
/// 内容：％ダメージ
/// Args1		:	素の攻撃力に対する%ダメージ
/// Args2		:	ドラゴンに追加するパーセンテージ
/// Args3		:	FEVER可能か
/// </summary>
public class EnemySkillDragonKillerPer : MonsterSkillComponent
{
	public override int ID{ get{return 1016;} }
	
	public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		int row = 0;
		// rawDamage is the attack times the attack factor, rounded up; both percentages are taken
		// from it.
		int rawDamage = (int)Utility.RoundUp( actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor );
		int baseDamage = (int)Utility.RoundUp( rawDamage * (Args1 * 0.01f) );
		
		
		
		List<MonsterController> controllerList = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside );

		foreach( MonsterController mc in controllerList )
		{
			// damage starts again from baseDamage for each target, so a dragon bonus never carries
			// over to later targets.
			int damage = baseDamage;
			if( mc.Status.Tribe.Tribe == eMonsterTribe.Dragon )
			{
				// The bonus is rounded on its own and then added: raw 200, Args1=100 and Args2=50
				// give 200 to other targets and 300 to a dragon.
				damage += (int)Utility.RoundUp( rawDamage * (Args2 * 0.01f) );
			}
			
			// Args3 equal to 1 passes the fever flag.
			bool fever = (Args3 == 1);
			row = mc.GetTeamIndex();
			outsideTeam.PreDamage( damage, row, eAttackRange.Single, fever );
			MonsterSkillComponent.ShowEnemyAttackEffects( actor, eAttackRange.Single, insideTeam, outsideTeam, row );
		}
		
	}
}
