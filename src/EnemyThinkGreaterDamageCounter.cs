/// <summary>
/// Passes when this enemy's DamagedCount is at least args, inclusive: a count of 2 passes args 2
/// but not args 3.
/// </summary>
public class EnemyThinkGreaterDamageCounter : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.GreaterDamageCounter; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		if (args <= thisController.DamagedCount)
		{
			return true;
		}
		return false;
	}
}
