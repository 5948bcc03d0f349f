/// <summary>
/// Passes when the game-wide KPI UseSkillCount is at least args; it reads neither team nor this
/// enemy's own state.
/// </summary>
public class EnemyThinkGreaterExecSkillCount : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.GreaterExecSkillCount; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		if (args <= AbstractManager<GameManager>.GetInstance().KPI.UseSkillCount)
		{
			return true;
		}

		return false;
	}
}
