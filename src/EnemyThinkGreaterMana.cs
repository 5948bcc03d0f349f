/// <summary>
/// Condition whose IsAction returns false for every input; it reads no mana value, no team and no
/// args.
/// </summary>
public class EnemyThinkGreaterMana : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.GreaterMana; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		return false;
	}
}
