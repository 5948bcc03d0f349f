/// <summary>
/// Scans the player team, skipping null and non-alive monsters, and passes at the first one whose
/// runtime-to-master HP ratio is at least args percent; if none qualify, including when the team is
/// empty, it returns false.
/// </summary>
public sealed class EnemyThinkSomeoneGreaterHPPlayer : EnemyThink
{
	public override int ID
	{ get { return (int)eEnemyThinkType.SomeoneGreaterHPPlayer; } }

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		float percent = args * 0.01f;

		foreach (MonsterController mc in playerTeam.GetControllers())
		{
			if (mc == null) continue;
			if (!mc.IsAlive()) continue;

			MonsterModel player = mc.Status;

			int currentHp = player.RuntimeStatus.HP;
			int maxHp = player.MasterStatus.HP;
			float hpRate = (float)currentHp / (float)maxHp;

			if (percent <= hpRate)
			{
				return true;
			}
		}

		return false;
	}
}
