/// <summary>
/// Succeeds when an enemy team exists and its dead-monster list holds at least Arg entries.
/// </summary>
public class AbilityConditionDeadEnemyCount : AbilityConditionBase
{
	public override int ID
	{
		get
		{
			return 17;
		}
	}

	public override bool IsSuccess(MonsterController actor, PlayerTeamController playerTeam, MonsterTeamController enemyTeam)
	{
		return enemyTeam != null && enemyTeam.DeadMonsterList.Count >= this.Arg;
	}
}
