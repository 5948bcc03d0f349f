/// <summary>
/// Lets the enemy act when the player team holds fewer than args Eat-tribe monsters; a null player
/// team never triggers it.
/// </summary>
public class EnemyThinkLesserEatTribeCount : EnemyThink
{
	public override int ID
	{
		get
		{
			return 55;
		}
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		if (playerTeam == null)
		{
			return false;
		}
		int num = 0;
		foreach (MonsterController current in playerTeam.GetControllers())
		{
			if (current.Status.Tribe.Tribe == eMonsterTribe.Eat)
			{
				num++;
			}
		}
		// With args 2, one Eat monster gives true and two give false.
		return num < this.args;
	}
}
