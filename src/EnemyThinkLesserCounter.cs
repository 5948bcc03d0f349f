/// <summary>
/// Passes when this enemy's ThinkScriptCounter is strictly below args: counter 2 passes args 3 but
/// fails args 2.
/// </summary>
public class EnemyThinkLesserCounter : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.LesserCounter; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		if (thisController.ThinkScriptCounter < args)
		{
			return true;
		}
		return false;
	}
}
