public class EnemyThinkGreaterTotalDamaged : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.GreaterTotalDamaged; }
	}

	/// <summary>
	/// Inclusive, like the other Greater conditions: a total damage equal to args passes.
	/// </summary>
	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		return args <= thisController.DamagedValue;
	}
}
