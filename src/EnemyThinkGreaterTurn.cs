/// <summary>
/// Lets the enemy act once elapsed total turns reach args, e.g. from turn 5 for args 5.
/// </summary>
public class EnemyThinkGreaterTurn : EnemyThink
{
	public override int ID
	{
		get
		{
			return 18;
		}
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		return this.args <= thisController.ElapsedTotalTurn;
	}
}
