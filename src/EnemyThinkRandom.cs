using System;

public class EnemyThinkRandom : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.Random; }
	}

	/// <summary>
	/// Range(0, 100) yields 0 to 99 inclusive, so args percent of the rolls pass: args 0 never
	/// passes, and any args of 100 or more always passes.
	/// </summary>
	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		int percent = UnityEngine.Random.Range(0, 100);

		if (percent < args)
		{
			return true;
		}

		return false;
	}
}
