/*
 * Deals each enemy in range a random percentage of the actor's effective attack. The range runs
 * from Args1 to Args2 percent, both ends included. Penetration is on when Args3 is 1.
 */
using System;
using System.Collections.Generic;
public class PlayerSkillRandomDamage : MonsterSkillComponent
{
	public override int ID
	{
		get
		{
			return 1007;
		}
	}

	public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		// The base attack is computed once, and only the percentage changes from target to target.
		int p = (int)Utility.RoundUp((float)actor.Status.RuntimeStatus.Attack * actor.StatusFactor.AttackFactor, 3);
		List<MonsterController> skillTargetControllers = MonsterSkillComponent.GetSkillTargetControllers(actor, this.SkillRange, insideTeam, outsideTeam, MonsterSkillComponent.eSkillTargetSide.Outside);
		foreach (MonsterController current in skillTargetControllers)
		{
			// The int overload of UnityEngine.Random.Range excludes its upper bound, so the +1
			// makes Args2 reachable. Example: Args1 80 and Args2 120 give between 0.80 and 1.20.
			float num = (float)UnityEngine.Random.Range(this.Args1, this.Args2 + 1) * 0.01f;
			// Example: an attack of 1000 gives between roughly 800 and 1200 per target.
			int p2 = (int)Utility.RoundUp((float)p * num, 3);
			// Penetration is on only when Args3 is 1.
			bool is_penetrate = this.Args3 == 1;
			outsideTeam.PreDamage(p2, current.GetTeamIndex(), eAttackRange.Single, is_penetrate);
			outsideTeam.Damage(current.GetTeamIndex(), eAttackRange.Single);
			MonsterSkillComponent.ShowPlayerAttackEffect(actor, current);
		}
	}
}
