/// <summary>
/// Lets the enemy act when the player team holds at least args Wizard-tribe monsters; a null player
/// team never triggers it.
/// </summary>
public class EnemyThinkGreaterWizardTribeCount : EnemyThink
{
	public override int ID
	{
		get
		{
			return 52;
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
			if (current.Status.Tribe.Tribe == eMonsterTribe.Wizard)
			{
				num++;
			}
		}
		// With args 2 and two Wizards, this is true.
		return this.args <= num;
	}
}
