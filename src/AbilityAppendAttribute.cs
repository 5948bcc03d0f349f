/*
 * Applies an attribute status effect to the acting monster itself, with Args1 cast to
 * eAttributeType as its attribute. It does this both when the ability is pre-checked and when it
 * executes, and it touches no other team member.
 */
using System;
using UnityEngine;

public class AbilityAppendAttribute : MonsterAbilityComponent
{
	public override int ID
	{
		get
		{
			return 1007;
		}
	}

	public override void PreCheckAbility(Ability ability, MonsterController actor, MonsterTeamController insideTeam)
	{
		this.AppendEffect(actor, true);
	}

	public override void ExecSkill(Ability ability, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		this.AppendEffect(actor, false);
	}

	private void AppendEffect(MonsterController mc, bool isAwake)
	{
		// A missing or dead monster returns before PushExecSkill, so no PopExecSkill is owed.
		if (mc == null || mc.IsDead())
		{
			return;
		}
		mc.PushExecSkill(this);
		MonsterStatusEffectAttribute monsterStatusEffectAttribute = new MonsterStatusEffectAttribute();
		monsterStatusEffectAttribute.Attribute = (eAttributeType)this.Args1;
		mc.ApplyCondition(mc, monsterStatusEffectAttribute, false);
		mc.PopExecSkill();
	}
}
