/*
 * Raises allied targets' defence by a factor that compounds once for each grave stone reported by
 * the opposing player team. Nothing happens when the outside team is not a PlayerTeamController or
 * the stone count is zero or less. Otherwise each inside-side target goes to DefenseUp, which
 * applies a MonsterStatusDefence between PushExecSkill and PopExecSkill.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敵パッシブスキル：防御アップ（配置墓石の数に比例）
/// 効果：15
/// 内容：墓石の数に比例して味方の防御力を上げる
/// 内部例：発生まで=0 / 成功率=100 / 1 / バフ拡縮範囲=0 / 消費ターン数=unlimited
/// Args1		:	パーセント
/// Args2:配置可能だったが配置しなかった墓石の分もカウントするか
/// </summary>	
public class EnemySkillDefenseUpGraveStoneCount : MonsterSkillComponent
{
	public override int ID{ get{return 2006;}}
	
	public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		PlayerTeamController teamOutside = outsideTeam as PlayerTeamController;
		if( teamOutside == null )
		{
			return;
		}
		int stoneCount = teamOutside.GetGraveStoneCount();
		// Returning here means no condition is applied at all, rather than one with a factor of 1.
		if( 0 >= stoneCount )
		{
			return;
		}
		
		List<MonsterController> controllerList = GetSkillTargetControllers( actor, SkillRange, insideTeam, outsideTeam, eSkillTargetSide.Inside );

		foreach( MonsterController mc in controllerList )
		{
			DefenseUp( mc, stoneCount, actor );
		}
	}
		
	private void DefenseUp( MonsterController target, int stoneCount, MonsterController actor )
	{
		// Null or dead targets are skipped before the push.
		if( target == null || target.IsDead() == true )
		{
			return;
		}
		
		target.PushExecSkill( this );
		
		MonsterStatusDefence status = new MonsterStatusDefence();
		// Args1=20 and 2 stones give 1.2^2 = 1.44.
		status.Factor = Mathf.Pow( (100+Args1) * 0.01f, stoneCount );
		target.ApplyCondition( actor, status, false );
		
		target.PopExecSkill();
	}
}
