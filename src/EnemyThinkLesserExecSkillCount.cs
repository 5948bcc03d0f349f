/// <summary>
/// Passes when the game-wide KPI UseSkillCount is strictly below args; it reads neither team nor
/// this enemy's own state.
/// </summary>
public class EnemyThinkLesserExecSkillCount : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.LesserExecSkillCount; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		if(AbstractManager<GameManager>.GetInstance().KPI.UseSkillCount < args)
		{
			return true;
		}

		return false;
	}
}
