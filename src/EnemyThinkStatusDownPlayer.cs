/// <summary>
/// Counts player-team monsters that are both alive and IsBadCondition, and passes when that count
/// is at least args: two such monsters pass args 2.
/// </summary>
public class EnemyThinkStatusDownPlayer : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.StatusDownPlayer; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		int count = 0;
		foreach (MonsterController mc in playerTeam.GetControllers())
		{
			if( mc.IsAlive() && mc.IsBadCondition())
			{
				count++;
			}
		}
		if(args <= count)
		{
			return true;
		}

		return false;
	}
}
