/// <summary>
/// Asks the enemy team's Selecter which player slot this enemy targets, reads that player monster's
/// runtime and master HP, and passes when their float ratio is at least args percent; 30 of 120 HP
/// gives 0.25 and fails args 30.
/// </summary>
public class EnemyThinkGreaterHPPlayer : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.GreaterHPPlayer; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		int index = enemyTeam.Selecter.GetTargetIndex(thisController);
		MonsterController mc = playerTeam.GetController(index);
		MonsterModel player = playerTeam.GetController(index).Status;
		int currentHp = player.RuntimeStatus.HP;
		int maxHp = player.MasterStatus.HP;
		float hpRate = (float)currentHp / (float)maxHp;
		float percent = args * 0.01f;

		if (percent <= hpRate)
		{
			return true;
		}

		return false;
	}
}
