/// <summary>
/// Scans the player team, skipping null and non-alive monsters, and passes at the first one whose
/// runtime-to-master HP ratio is strictly below args percent; an empty team or one with no living
/// monster returns false.
/// </summary>
public sealed class EnemyThinkSomeoneLesserHPPlayer : EnemyThink
{
	public override int ID
	{ get { return (int)eEnemyThinkType.SomeoneLesserHPPlayer; } }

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

			if (hpRate < percent)
			{
				return true;
			}
		}

		return false;

	}
}
