/*
 * Multiplies each living selected target's attack by (100 + Args1)% once for every inside-team
 * monster whose tribe value equals Args2. The count is recomputed in both the pre-check (isAwake
 * true) and execution (isAwake false). Within each call, every target shares the same count.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// X%の攻撃力UPステータスを、チーム内のArgs2のタイプの人数分重ねて付与する
/// 素のパラメータに適用する
/// </summary>
public class AbilityPowerupTeamTribe : MonsterAbilityComponent 
{
	public AbilityPowerupTeamTribe()
	{
	}

	public override int ID
	{
		get { return 4010; }
	}

	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
		// Counts every controller the team returns, the actor included if its tribe matches; no
		// alive check is made here.
		int sameTribeCount = insideTeam.GetControllers().Count(mc => (int)mc.Status.Tribe.Tribe == Args2);

		List<MonsterController> targetControllers = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);
		foreach (MonsterController mc in targetControllers)
		{
			PowerupTeam(mc, true, sameTribeCount, actor);
		}
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		int sameTribeCount = insideTeam.GetControllers().Count(mc => (int)mc.Status.Tribe.Tribe == Args2);

		List<MonsterController> targetControllers = GetAbilityTargetControllers(actor, insideTeam, SkillTarget);
		foreach (MonsterController mc in targetControllers)
		{
			PowerupTeam(mc, false, sameTribeCount, actor);
		}
	}

	private void PowerupTeam(MonsterController mc, bool isAwake, int sameAttributeCount, MonsterController actor)
	{
		if (mc == null || mc.IsDead()) { return; }

		mc.PushExecSkill(this);
		var condition = new MonsterStatusPowerup();
		// E.g. Args1 = 20 with 2 matching monsters gives 1.2^2 = 1.44, and no matches give 1.
		condition.Factor = Mathf.Pow((100 + Args1) * 0.01f, (float)sameAttributeCount);
		mc.ApplyCondition(actor, condition, isAwake);
		mc.PopExecSkill();
	}
}
