public class EnemyThinkGreaterTotalDamaged : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.GreaterTotalDamaged; }
	}

	/// <summary>
	/// Strict: a total damage equal to args fails, unlike the other Greater conditions.
	/// </summary>
	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		return args <= thisController.DamagedValue;
	}
}
