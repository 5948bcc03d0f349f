/// <summary>
/// Passes only when this enemy's DamagedCount equals args exactly, so a count of 3 with args 2
/// fails.
/// </summary>
public class EnemyThinkEqualDamageCounter : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.EqualDamageCounter; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		if (args == thisController.DamagedCount)
		{
			return true;
		}
		return false;
	}
}
