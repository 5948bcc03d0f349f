/// <summary>
/// Lets the enemy act only on the turn whose elapsed total equals args, e.g. turn 3 for args 3.
/// </summary>
public class EnemyThinkEqualTurn : EnemyThink
{
	public override int ID
	{
		get
		{
			return 16;
		}
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		return thisController.ElapsedTotalTurn == this.args;
	}
}
