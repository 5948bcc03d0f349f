/*
 * Gives each living selected target a condition listing the status tags it is protected against,
 * built from Args1 to Args3. The condition is applied in the pre-check with isAwake true, followed
 * by the base pre-check, and again on execution with isAwake false.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Args1～Args3で指定された「状態異常」を無効にする。
/// Args1が0の場合はすべての状態異常を無効にする。
/// </summary>
public class AbilityProtectStatusAilment : MonsterAbilityComponent
{
	public AbilityProtectStatusAilment()
	{
	}
	
	public override int ID
	{
		get { return 4033; }
	}
	
	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
		List<MonsterController> targetControllers = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);
		foreach (MonsterController mc in targetControllers)
		{
			AppendProtect(mc, true, actor);
		}
		base.PreCheckAbility(ability, actor, insideTeam);
	}
	
	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> targetControllers = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);
		foreach (MonsterController mc in targetControllers)
		{
			AppendProtect(mc, false, actor);
		}
	}
	
	private void AppendProtect(MonsterController target, bool isAwake, MonsterController actor)
	{
		if (target == null || target.IsDead()) { return; }
		
		target.PushExecSkill(this);
		
		var condition = new MonsterStatusProtectStatusAilment();

		int[] args = { Args1, Args2, Args3 };
		if (Args1 == 0) {
			// When Args1 is 0, only eStatusTag.Count is added, and Args2 and Args3 are not read.
			condition.ProtectIDList.Add(eStatusTag.Count);
		} else {
			for (int i = 0; i < args.Length; ++i) {
				
				// Zero slots are skipped, so Args1 = 5, Args2 = 0, Args3 = 7 add tags 5 and 7; a
				// repeated value is added twice.
				if (args[i] == 0) { continue; }
				
				var statusTag = (eStatusTag)args[i];
				condition.ProtectIDList.Add(statusTag);
			}
		}
		
		target.ApplyCondition(actor, condition, isAwake);
		target.PopExecSkill();
	}
}
