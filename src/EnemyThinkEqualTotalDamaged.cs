/// <summary>
/// Passes only when this enemy's DamagedValue equals args exactly; any other value, higher or
/// lower, fails.
/// </summary>
public class EnemyThinkEqualTotalDamaged : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.EqualTotalDamaged; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		return thisController.DamagedValue == args;
	}
}
