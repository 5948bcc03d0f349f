/// <summary>
/// Counts player-team monsters that are both alive and IsGoodCondition, and passes when that count
/// is at least args; args 0 passes even when no monster qualifies.
/// </summary>
public class EnemyThinkStatusUpPlayer : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.StatusUpPlayer; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		int count = 0;
		foreach (MonsterController mc in playerTeam.GetControllers())
		{
			if (mc.IsAlive() && mc.IsGoodCondition())
			{
				count++;
			}
		}
		if (args <= count)
		{
			return true;
		}

		return false;
	}
}
