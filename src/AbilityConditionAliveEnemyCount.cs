/// <summary>
/// Succeeds when an enemy team exists and has at least Arg living monsters; a null enemy team
/// fails.
/// </summary>
public class AbilityConditionAliveEnemyCount : AbilityConditionBase
{
	public override int ID
	{
		get
		{
			return 16;
		}
	}

	public override bool IsSuccess(MonsterController actor, PlayerTeamController playerTeam, MonsterTeamController enemyTeam)
	{
		return enemyTeam != null && enemyTeam.AlivedMonsterList.Count >= this.Arg;
	}
}
