/*
 * Changes the actor's own attribute to the one whose enum value is Args1. It ignores targets,
 * range and both teams.
 */
using System;
public class PlayerSkillEffectAttribute : MonsterSkillComponent
{
	public override int ID
	{
		get
		{
			return 1024;
		}
	}

	public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		this.ChangeEffect(actor);
	}

	/// <summary>
	/// Does nothing when the actor is null or not alive.
	/// </summary>
	private void ChangeEffect(MonsterController actor)
	{
		if (actor != null && actor.IsAlive())
		{
			// Wraps the condition in PushExecSkill and PopExecSkill, so this skill is the one
			// executing while the condition is applied. The actor is both source and target.
			actor.PushExecSkill(this);
			MonsterStatusEffectAttribute monsterStatusEffectAttribute = new MonsterStatusEffectAttribute();
			monsterStatusEffectAttribute.Attribute = (eAttributeType)this.Args1;
			actor.ApplyCondition(actor, monsterStatusEffectAttribute, false);
			actor.PopExecSkill();
		}
	}
}
