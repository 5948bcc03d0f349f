/// <summary>
/// Passes when this enemy's DamagedValue is strictly below args; a value equal to args fails.
/// </summary>
public class EnemyThinkLesserTotalDamaged : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.LesserTotalDamaged; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		return thisController.DamagedValue < args;
	}
}
