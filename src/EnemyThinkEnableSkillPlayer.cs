/// <summary>
/// Counts player-team monsters that are non-null, alive and report IsExecSkill, and passes when
/// that count is at least args; with args 2, three ready monsters pass.
/// </summary>
public class EnemyThinkEnableSkillPlayer : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.EnableSkillPlayer; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		int count = 0;
		foreach (MonsterCardController mc in playerTeam.GetControllers())
		{
			if (mc == null) continue;
            if (!mc.IsAlive()) continue;

			if (mc.IsExecSkill())
			{
				count++;
			}
		}
		if (args <= count)
		{
			return true;
		}

		return false;
	}
}
