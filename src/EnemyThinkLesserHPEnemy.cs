/// <summary>
/// Divides this enemy's runtime HP by its master HP as floats and passes when the ratio is strictly
/// below args percent: 20 of 100 HP passes args 25.
/// </summary>
public class EnemyThinkLesserHPEnemy : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.LesserHPEnemy; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		int currentHp = thisController.Status.RuntimeStatus.HP;
		int maxHp = thisController.Status.MasterStatus.HP;
		float hpRate = (float)currentHp / (float)maxHp;
		float percent = args * 0.01f;

		if (hpRate < percent)
		{
			return true;
		}

		return false;
	}
}
