/// <summary>
/// Counts player-team monsters whose IsExecSkill is true, with no alive check, and passes when the
/// count is strictly below args; a team that is not a PlayerTeamController returns false. One ready
/// monster passes args 2 and fails args 1.
/// </summary>
public class EnemyThinkLesserFullSkillMonsterCount : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.LesserFullSkillMonsterCount; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		PlayerTeamController playerTeamController = playerTeam as PlayerTeamController;
		if (playerTeamController == null)
		{
			return false;
		}

		int fullSkillMonsterCount = 0;

		foreach(MonsterCardController monster in playerTeamController.GetControllers())
		{
			if( monster.IsExecSkill())
			{
				fullSkillMonsterCount++;
			}
		}

		return fullSkillMonsterCount < args;
	}
}
