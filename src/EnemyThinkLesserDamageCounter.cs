/// <summary>
/// Passes when this enemy's DamagedCount is strictly below args: a count of 1 passes args 2 but
/// fails args 1.
/// </summary>
public class EnemyThinkLesserDamageCounter : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.LesserDamageCounter; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		if (thisController.DamagedCount < args)
		{
			return true;
		}
		return false;
	}
}
