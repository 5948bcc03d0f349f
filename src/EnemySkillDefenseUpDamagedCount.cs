/*
 * Raises the defence of allied targets by a factor that compounds once for each hit the acting
 * enemy has taken. ExecSkill reads the actor's damaged count once, gathers the inside-side targets
 * and passes each to DefenseUp. DefenseUp applies a MonsterStatusDefence condition between a push
 * and a pop of this skill on that target.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敵パッシブスキル：防御アップ（ダメージを受けた回数に比例）
/// 効果：12
/// 内容：自分が受けた回数に比例して味方の防御力を上げる
/// 				   内部例：発生まで=0 / 成功率=100 / 1 / バフ拡縮範囲=0 / 消費ターン数=unlimited
/// Args1		:	パーセント（認識した敵の数）
/// Args2
/// </summary>	
public class EnemySkillDefenseUpDamagedCount : MonsterSkillComponent
{
	public override int ID{ get{return 2004;}}
	
	public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		EnemyController mcE = actor as EnemyController;
		// The actor is read as an EnemyController to get DamagedCount, and every target uses this
		// one count.
		int damagedCount = mcE.DamagedCount;
		
		List<MonsterController> controllerList = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside );

		foreach( MonsterController mc in controllerList )
		{
			DefenseUp( mc, damagedCount, actor );
		}
	}
	
	private void DefenseUp( MonsterController mc, int damagedCount, MonsterController actor )
	{
		// Null or not-alive targets return before PushExecSkill, so each push reached here has a
		// matching pop.
		if( mc == null || mc.IsAlive() == false )
		{
			return;
		}
		// PushExecSkill and PopExecSkill bracket ApplyCondition, so this skill is pushed on the
		// target while the condition is applied; keep the two calls paired.
		mc.PushExecSkill( this );
		MonsterStatusDefence status = new MonsterStatusDefence();
		// The factor compounds rather than adding up: Args1=10 and 3 hits give 1.1^3 = 1.331, and
		// 0 hits give a factor of 1.
		status.Factor = Mathf.Pow( (100+Args1) * 0.01f, damagedCount );
		mc.ApplyCondition( actor, status, false );
		mc.PopExecSkill();
	}
}
