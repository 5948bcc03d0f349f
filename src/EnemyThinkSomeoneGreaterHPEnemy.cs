/// <summary>
/// Scans the enemy team, skipping null and non-alive monsters, and passes as soon as any one has a
/// runtime-to-master HP ratio at or above args percent; with args 50, monsters at 40 of 100 and 60
/// of 100 pass on the second.
/// </summary>
public sealed class EnemyThinkSomeoneGreaterHPEnemy : EnemyThink
{
	public override int ID
	{ get { return (int)eEnemyThinkType.SomeoneGreaterHPEnemy; } }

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

			if (percent <= hpRate)
			{
				return true;
			}
		}

		return false;

	}
}
