/*
 * Gives a defence-up condition to opposing monsters: every member for All, otherwise the single
 * opponent chosen for the actor. Each living target gets a MonsterStatusDefence with a factor of
 * Args1 percent, applied between PushExecSkill and PopExecSkill.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class AbilityEnemyDefenseUp : MonsterAbilityComponent
{
	public override int ID { get{ return 4022; } }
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
					// The All list can hold null or dead slots; DefenseUp skips them.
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
			DefenseUp(mc, false, actor);
		}
	}

	private void DefenseUp(MonsterController target, bool isAwake, MonsterController actor)
	{
		if (target == null || target.IsDead())
		{
			return;
		}

		// The push and pop bracket ApplyCondition, and each push is matched by a pop before the
		// method returns.
		target.PushExecSkill(this);

		MonsterStatusDefence info = new MonsterStatusDefence();
		// Args1 of 30 gives a factor of 0.3.
		info.Factor = Args1 * 0.01f;
		target.ApplyCondition(actor, info, isAwake);

		target.PopExecSkill();
	}
}
