/// <summary>
/// Passes when this enemy's ThinkScriptCounter is at least args, inclusive: counter 3 passes args 3
/// but fails args 4.
/// </summary>
public class EnemyThinkGreaterCounter : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.GreaterCounter; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		if (args <= thisController.ThinkScriptCounter)
		{
			return true;
		}
		return false;
	}
}
