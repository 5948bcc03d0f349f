/*
 * Heals each live inside-side target by Args1 percent of its master HP. It goes through the
 * monster's own PreDamage and Damage rather than the team's.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敵パッシブスキル：回復
/// 効果：7
/// 内容：HPMaxを回復する。
/// 				   内部例：発生まで=2 / 成功率=100 / 1 / バフ拡縮範囲=0 / 消費ターン数=1
/// Args1		:	何パーセントを回復するか
/// Args2
/// </summary>
public class EnemySkillHealPer : MonsterSkillComponent
{
	public override int ID{ get{return 3001;} }
	
	public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		List<MonsterController> controllerList = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside );

		foreach( MonsterController mc in controllerList )
		{
			Heal( mc );
		}
	}
	
	private void Heal( MonsterController mc )
	{
		// Null or not-alive targets get nothing.
		if( mc != null && mc.IsAlive() == true )
		{
			// Master HP 1000 and Args1=25 give 250, which is passed as -250 with the Heal effect
			// type.
			int damage = (int)Utility.RoundUp( mc.Status.MasterStatus.HP * (Args1 * 0.01f) );
			mc.PreDamage( -damage, DamageEffectController.eDamageEffectType.Heal );
			mc.Damage();
		}
	}
}
