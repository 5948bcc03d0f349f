/// <summary>
/// Passes whenever this enemy's DamagedCount differs from args, giving the opposite result of
/// EqualDamageCounter for the same args.
/// </summary>
public class EnemyThinkNotEqualDamageCounter : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.NotEqualDamageCounter; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		if (args != thisController.DamagedCount)
		{
			return true;
		}

		return false;
	}
}
