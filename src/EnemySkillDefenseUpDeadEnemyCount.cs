/*
 * Raises allied targets' defence in a straight line with the number of monsters in the inside
 * team's dead list. ExecSkill counts that list once and collects the inside-side targets.
 * DefenseUp then applies a MonsterStatusDefence to each live target, between PushExecSkill and
 * PopExecSkill.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敵パッシブスキル：防御アップ（消えた敵の数に比例）
/// 効果：13
/// 内容：戦闘中倒された敵の数に比例して味方の防御力を上げる
/// 				   内部例：発生まで=0 / 成功率=100 / 1 / バフ拡縮範囲=0 / 消費ターン数=unlimited
/// Args1		:	パーセント（倒された敵モンスターの数）
/// Args2
/// </summary>	
public class EnemySkillDefenseUpDeadEnemyCount : MonsterSkillComponent
{
	public override int ID{ get{return 2005;}}
	
	public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		// 倒された敵モンスターの数
		int deadMonsterCount = insideTeam.DeadMonsterList.Count;
		
		List<MonsterController> controllerList = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside );

		foreach( MonsterController mc in controllerList )
		{
			DefenseUp( mc, deadMonsterCount, actor );
		}
	}
	
	private void DefenseUp( MonsterController mc, int deadMonsterCount, MonsterController actor )
	{
		// Null or not-alive targets return before the push, so the push and pop stay balanced.
		if( mc == null || mc.IsAlive() == false )
		{
			return;
		}
		mc.PushExecSkill( this );
		MonsterStatusDefence status = new MonsterStatusDefence();
		// The factor grows linearly: Args1=10 with 3 dead gives (100+30)*0.01 = 1.3. The sum is an
		// integer before the float scale is applied, and zero dead gives 1.0.
		status.Factor = (100+(Args1*deadMonsterCount)) * 0.01f;
		mc.ApplyCondition( actor, status, false );
		mc.PopExecSkill();
	}
}
