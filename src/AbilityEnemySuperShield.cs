/*
 * Gives a super shield condition to opposing monsters: every member for All, otherwise the single
 * opponent chosen for the actor. Each living target gets a MonsterStatusSuperShield with a factor
 * of Args1 percent, applied between PushExecSkill and PopExecSkill.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class AbilityEnemySuperShield : MonsterAbilityComponent
{
	public override int ID { get{ return 2008; } }
	/// <summary>
	/// The empty override means the base class's pre-check does not run for this ability.
	/// </summary>
	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> controllers = new List<MonsterController>();

		switch (SkillTarget)
		{
			case MonsterSkillComponent.eSkillTarget.All:
				{
					// The All list can hold null or dead slots; AppendSuperShield skips them.
					controllers = outsideTeam.GetControllers().ToList();
				}
				break;
			default:
				{
					controllers.Add(MonsterSkillComponent.GetOutsideTargetController(actor, insideTeam, outsideTeam));
				}
				break;
		}

		foreach(var mc in controllers)
		{
			AppendSuperShield(mc, false, actor);
		}
	}

	private void AppendSuperShield(MonsterController target, bool isAwake, MonsterController actor)
	{
		if (target == null || target.IsDead())
		{
			return;
		}

		// The push and pop bracket ApplyCondition, and each push is matched by a pop before the
		// method returns.
		target.PushExecSkill(this);

		MonsterStatusSuperShield info = new MonsterStatusSuperShield();
		// Args1 of 20 gives a factor of 0.2.
		info.Factor = Args1 * 0.01f;
		target.ApplyCondition(actor, info, isAwake);

		target.PopExecSkill();
	}
}
