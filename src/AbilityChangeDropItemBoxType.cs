/*
 * Applies a MonsterStatusDropItemBoxType to every ability target chosen by SkillTarget, with
 * isAwake true during pre-check and false during execution. The drop item type is derived from
 * Args1 by clamping its upper values onto a single type.
 */
using System.Collections.Generic;
using UnityEngine;

public class AbilityChangeDropItemBoxType : MonsterAbilityComponent
{
	public override int ID
	{
		get
		{
			return 4021;
		}
	}

	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
		List<MonsterController> abilityTargetControllers = MonsterAbilityComponent.GetAbilityTargetControllers(actor, insideTeam, this.SkillTarget);
		foreach (MonsterController mc in abilityTargetControllers)
		{
			this.ChangeBoxType(mc, true, actor);
		}
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		List<MonsterController> abilityTargetControllers = MonsterAbilityComponent.GetAbilityTargetControllers(actor, insideTeam, this.SkillTarget);
		foreach (MonsterController mc in abilityTargetControllers)
		{
			this.ChangeBoxType(mc, false, actor);
		}
	}

	private void ChangeBoxType(MonsterController mc, bool isAwake, MonsterController actor)
	{
		// Null or dead targets return before the push, so no pop is owed.
		if (mc == null || mc.IsDead())
		{
			return;
		}
		mc.PushExecSkill(this);
		MonsterStatusDropItemBoxType monsterStatusDropItemBoxType = new MonsterStatusDropItemBoxType();
		// Args1 values of 4 and up all map to type 5, while lower values, negatives included, pass
		// through unchanged. So 2 stays 2, and 4 or 6 both become 5.
		monsterStatusDropItemBoxType.itemType = (DropItemModel.eDropItemType)((this.Args1 >= 4) ? 5 : this.Args1);
		// IsEnemySkillEffect is set to false explicitly for this ability-sourced status.
		monsterStatusDropItemBoxType.IsEnemySkillEffect = false;
		mc.ApplyCondition(actor, monsterStatusDropItemBoxType, isAwake);
		mc.PopExecSkill();
	}
}
