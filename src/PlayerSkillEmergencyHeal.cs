/*
 * Destroys all of the player team's drop items. For each item destroyed it charges 10 fever points
 * and heals allies in range by Args1 percent of their maximum HP. When no items were destroyed,
 * nothing else happens.
 */
using System.Collections.Generic;
public class PlayerSkillEmergencyHeal : MonsterSkillComponent
{
	public override int ID
	{
		get
		{
			return 4021;
		}
	}

	public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		PlayerTeamController playerTeamController = insideTeam as PlayerTeamController;
		int num = playerTeamController.DestroyAllDropItem();
		if (num <= 0)
		{
			return;
		}
		// Example: 4 items charge 40 fever points.
		playerTeamController.ChargeFeverPoint(num * 10);
		// Example: Args1 5 and 4 items give a rate of 0.2.
		float rate = (float)this.Args1 * (float)num * 0.01f;
		List<MonsterController> skillTargetControllers = MonsterSkillComponent.GetSkillTargetControllers(actor, this.SkillRange, insideTeam, outsideTeam, MonsterSkillComponent.eSkillTargetSide.Inside);
		foreach (MonsterController current in skillTargetControllers)
		{
			this.Heal(current, rate);
		}
	}

	private void Heal(MonsterController target, float rate)
	{
		if (target.IsAlive())
		{
			// The heal is based on master HP, not current HP. Example: HP 2000 at a rate of 0.2
			// heals roughly 400.
			int p = (int)Utility.RoundUp((float)target.Status.MasterStatus.HP * rate, 3);
			// A negative PreDamage with the Heal effect type is how the heal is applied. Damage
			// must follow for it to take effect.
			target.PreDamage(-p, DamageEffectController.eDamageEffectType.Heal);
			target.Damage();
		}
	}
}
