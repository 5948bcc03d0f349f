/*
 * Changes the actor's own attribute. Args1 is cast to eAttributeType and applied as a
 * MonsterStatusEffectAttribute, with the actor as both source and target; no target list is used.
 */
using UnityEngine;

/// <summary>
/// 敵パッシブスキル：属性変更
/// 効果：19
/// 内容：自身の属性値を変更する
/// 				   内部例：発生まで=0 / 成功率=100 / 1 / バフ拡縮範囲=0 / 消費ターン数=unlimited
/// Args1		:	バフ属性（FormNameと同じ）
/// Args2
/// </summary>	
public class EnemySkillEffectAttribute : MonsterSkillComponent
{
	public override int ID{ get{return 1018;} }
	
	public override void ExecSkill( MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam )
	{
		// The push and pop bracket ApplyCondition on the actor and must stay paired.
		actor.PushExecSkill( this );
		
		MonsterStatusEffectAttribute status = new MonsterStatusEffectAttribute();
		status.Attribute = (eAttributeType)Args1;
		actor.ApplyCondition( actor, status, false );
		
		actor.PopExecSkill();
	}
}
