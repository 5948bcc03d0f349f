/// <summary>
/// Passes whenever this enemy's DamagedValue differs from args, giving the inverse of
/// EqualTotalDamaged for the same args.
/// </summary>
public class EnemyThinkNotEqualTotalDamaged : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.NotEqualTotalDamaged; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		return thisController.DamagedValue != args;
	}
}
