/// <summary>
/// Passes whenever this enemy's ThinkScriptCounter differs from args, giving the exact inverse of
/// EqualCounter for the same args.
/// </summary>
public class EnemyThinkNotEqualCounter : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.NotEqualCounter; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		if (args != thisController.ThinkScriptCounter)
		{
			return true;
		}
		return false;
	}
}
