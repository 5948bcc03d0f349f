public class EnemyThinkGreaterCounter : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkID.GREATER_COUNTER; }
	}

	/// <summary>
	/// Inclusive: a counter equal to args passes.
	/// </summary>
	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		if (args <= thisController.ThinkScriptCounter)
		{
			return true;
		}
		return false;
	}
}
