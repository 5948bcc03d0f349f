/*
 * Destroys up to Args1 randomly chosen drop items held by the player team. If the team has fewer
 * items than Args1, it stops at the current count, so an empty list destroys nothing.
 */
using System;
public class PlayerSkillDestroyItemBox : MonsterSkillComponent
{
	public override int ID
	{
		get
		{
			return 4041;
		}
	}

	public override void ExecSkill(MonsterSkillBase skillInfo, MonsterController actor, MonsterTeamController insideTeam, MonsterTeamController outsideTeam)
	{
		PlayerTeamController playerTeamController = insideTeam as PlayerTeamController;
		int count = playerTeamController.GetEnableDropItemList().Count;
		// With Args1 = 3 and 2 items, num is 2. With 0 items the loop never runs.
		int num = UnityEngine.Mathf.Min(this.Args1, count);
		for (int i = 0; i < num; i++)
		{
			// The index is drawn again against the list's current Count on each pass, not against
			// the count read before the loop.
			int index = UnityEngine.Random.Range(0, playerTeamController.GetEnableDropItemList().Count);
			playerTeamController.DestroyDropItem(index);
		}
	}
}
