/*
 * Sets the actor's target height from Args1 scaled by 0.01 and truncated to int, so Args1 of 250
 * gives 2 and Args1 of 99 gives 0.
 */
using UnityEngine;

public class AbilityChangeHeight : MonsterSkillComponent 
{
	public override int ID{ get{ return 4006; } }
	
	public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		actor.StatusFactor.TargetHeight = (int)(Args1 * 0.01f);
	}
}
