using System;

public class EnemyThinkRandom : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.Random; }
	}

	/// <summary>
	/// Range(0, 100) yields 0 to 99 inclusive, so args 0 passes one roll in 100. Any args of 99 or
	/// more always passes.
	/// </summary>
	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		int percent = UnityEngine.Random.Range(0, 100);

		if (percent <= args)
		{
			return true;
		}

		return false;
	}
}
