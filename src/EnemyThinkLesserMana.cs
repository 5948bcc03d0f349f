/// <summary>
/// Condition whose IsAction returns false for every input; it reads none of its parameters.
/// </summary>
public class EnemyThinkLesserMana : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.LesserMana; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController enemyTeamIndex)
	{
		return false;
	}
}
