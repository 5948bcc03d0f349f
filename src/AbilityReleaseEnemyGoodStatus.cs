/*
 * Strips good status conditions from opponents: every outside-team monster when the skill target
 * is All, otherwise the single opponent from GetOutsideTargetController. With Args1 at 0 all good
 * conditions are removed; otherwise only those tagged by a non-zero Args value. Each target's
 * condition effects are refreshed afterwards.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// モンスターが持つ補助効果を解除できる.
/// </summary>
public class AbilityReleaseEnemyGoodStatus : MonsterAbilityComponent 
{
	public AbilityReleaseEnemyGoodStatus()
	{
	}

	public override int ID
	{
		get { return 4027; }
	}
	
	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
	}
	
	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		// Args1 XX(1～) ： 状態異常Type 選択 統合状態Type  0(すべての状態異常)
		// Args2 XX(1～)(「0」は設定できない) ：未設定は入らない
		// Args3 XX(1～)(「0」は設定できない = 未設定も不可)：未設定は入らない
		
		List<MonsterController> targetControllers = new List<MonsterController>();
		// Targets are taken from the outside team here rather than through
		// GetAbilityTargetControllers.
		switch (SkillTarget)
		{
		case MonsterSkillComponent.eSkillTarget.All:
			targetControllers = outsideTeam.GetControllers().ToList();
			break;
		default:
			targetControllers.Add(MonsterSkillComponent.GetOutsideTargetController(actor, insideTeam, outsideTeam));
			break;
		}

		foreach (MonsterController mc in targetControllers)
		{
			ReleaseStatus(mc);
		}
	}
	
	private void ReleaseStatus(MonsterController target)
	{
		if (target == null || target.IsDead()) { return; }
		
		int[] args = { Args1, Args2, Args3 };
		
		// Predicate(lamda)は、引数に該当するステータスが引数に渡された時にTrueを返す。
		if (args[0] == 0) {
			target.RevertCondition( s => s.IsGood() );
		} else {
			
			// Each non-zero tag triggers its own revert pass; e.g. Args 3, 0, 8 remove good
			// conditions tagged 3 or 8.
			for (int i = 0; i < args.Length; ++i) {
				
				if (args[i] == 0) { continue; }
				
				var tag = (eStatusTag)args[i];
				target.RevertCondition( s => (s.IsGood() && s.Tag == tag) );
			}
		}
		target.UpdateConditionEffects();
	}
}
