/// <summary>
/// Scans the enemy team, skipping null and non-alive monsters, and passes at the first one whose
/// runtime-to-master HP ratio is strictly below args percent: a monster at 15 of 100 passes args
/// 20.
/// </summary>
public sealed class EnemyThinkSomeoneLesserHPEnemy : EnemyThink
{
	public override int ID
	{ get { return (int)eEnemyThinkType.SomeoneLesserHPEnemy; } }

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		float percent = args * 0.01f;

		foreach (MonsterController mc in enemyTeam.GetControllers())
		{
			if (mc == null) continue;
			if (!mc.IsAlive()) continue;

			MonsterModel enemy = mc.Status;

			int currentHp = enemy.RuntimeStatus.HP;
			int maxHp = enemy.MasterStatus.HP;
			float hpRate = (float)currentHp / (float)maxHp;

			if (hpRate < percent)
			{
				return true;
			}
		}

		return false;

	}
}
