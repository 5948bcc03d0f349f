/*
 * Drains or restores skill points on each outside-side target, by its team index, depending on the
 * sign of Args1. Nothing happens unless the outside team is a PlayerTeamController.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敵アクティブスキル：スキルゲージ削り
/// 効果：8
/// 内容：スキルゲージを削る
/// Args1		:	削る量。負数だと回復値として動作する
/// Args2		:	雑魚に有効スキルか
/// 				  「雑魚鬼とは異なり、雑魚にも発動する。雑魚は死亡してもゲージ減少させるのがポイント」
/// </summary>
public class EnemySkillSkillGaugeDown : MonsterSkillComponent
{
	public override int ID{ get{ return 5004;} }
	
	public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		PlayerTeamController teamOut = outsideTeam as PlayerTeamController;
		if( teamOut == null )
		{
			return;
		}
		
		List<MonsterController> controllerList = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Outside );

		foreach( MonsterController mc in controllerList )
		{
			// Args1=0 takes this branch and consumes 0.
			if( Args1 >= 0 )
			{
				teamOut.ConsumeSkillPoint( mc.GetTeamIndex(), Args1, true );
			}
			else
			{
				// A negative Args1 is negated, so -20 heals 20.
				teamOut.HealSkillPoint( mc.GetTeamIndex(), -Args1 );
			}
		}
	}
}
