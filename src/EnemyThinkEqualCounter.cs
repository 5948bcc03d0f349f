/// <summary>
/// Passes only when this enemy's ThinkScriptCounter equals args exactly; any other counter value
/// returns false.
/// </summary>
public class EnemyThinkEqualCounter : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.EqualCounter; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		if (thisController.ThinkScriptCounter == args)
		{
			return true;
		}
		return false;
	}
}
