/// <summary>
/// Divides this enemy's runtime HP by its master HP as floats and passes when that ratio is at
/// least args percent: 60 of 100 HP passes args 60.
/// </summary>
public class EnemyThinkGreaterHPEnemy : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.GreaterHPEnemy; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		int currentHp = thisController.Status.RuntimeStatus.HP;
		int maxHp = thisController.Status.MasterStatus.HP;
		float hpRate = (float)currentHp / (float)maxHp;
		float percent = args * 0.01f;

		if (percent <= hpRate)
		{
			return true;
		}

		return false;
	}
}
