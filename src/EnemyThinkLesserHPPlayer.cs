/// <summary>
/// Asks the enemy team's Selecter for this enemy's target slot, reads that player monster's runtime
/// and master HP, and passes when their float ratio is strictly below args percent: 30 of 120 gives
/// 0.25 and passes args 30.
/// </summary>
public class EnemyThinkLesserHPPlayer : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.LesserHPPlayer; }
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
		if (hpRate < percent)
		{
			return true;
		}

		return false;
	}
}
