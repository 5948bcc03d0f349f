/// <summary>
/// Lets the enemy act while elapsed total turns stay below args, e.g. turn 4 but not turn 5 for
/// args 5.
/// </summary>
public class EnemyThinkLesserTurn : EnemyThink
{
	public override int ID
	{
		get
		{
			return 17;
		}
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		return thisController.ElapsedTotalTurn < this.args;
	}
}
