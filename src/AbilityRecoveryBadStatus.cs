/*
 * Removes bad status conditions from each living selected target, then refreshes that target's
 * condition effects. When Args1 is 0 all bad conditions are removed; otherwise only those whose
 * tag matches a non-zero value among Args1 to Args3.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbilityRecoveryBadStatus : MonsterAbilityComponent 
{
	public AbilityRecoveryBadStatus()
	{
	}
	
	public override int ID
	{
		get { return 4028; }
	}
	/// <summary>
	/// Empty, so nothing is applied before execution.
	/// </summary>
	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
	}
	
	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> targetControllers = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);
		foreach (MonsterController mc in targetControllers)
		{
			RecoveryStatus(mc);
		}
	}
	
	private void RecoveryStatus(MonsterController target)
	{
		if (target == null || target.IsDead()) { return; }
		
		int[] args = { Args1, Args2, Args3 };
		
		// Predicate(lamda)は、引数に該当するステータスが引数に渡された時にTrueを返す。
		if (args[0] == 0) {
			target.RevertCondition( s => s.IsBad() );
		} else {
			
			for (int i = 0; i < args.Length; ++i) {
				
				if (args[i] == 0) { continue; }
				
				var tag = (eStatusTag)args[i];
				target.RevertCondition( s => (s.IsBad() && s.Tag == tag) );
			}
		}
		// Runs once after all reverts, so each target's effects are refreshed a single time.
		target.UpdateConditionEffects();
	}
}
