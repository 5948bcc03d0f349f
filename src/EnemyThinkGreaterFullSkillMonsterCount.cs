/// <summary>
/// Counts player-team monsters whose IsExecSkill is true, with no alive check, and passes when the
/// count is at least args; a team that is not a PlayerTeamController returns false. Two ready
/// monsters pass args 2.
/// </summary>
public class EnemyThinkGreaterFullSkillMonsterCount : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.GreaterFullSkillMonsterCount; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		PlayerTeamController playerTeamController = playerTeam as PlayerTeamController;
		if (playerTeamController == null)
		{
			return false;
		}

		int fullSkillMonsterCount = 0;

		foreach (MonsterCardController monster in playerTeamController.GetControllers())
		{
			if (monster.IsExecSkill())
			{
				fullSkillMonsterCount++;
			}
		}

		return args <= fullSkillMonsterCount;
	}
}
