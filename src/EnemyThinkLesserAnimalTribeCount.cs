/// <summary>
/// Counts player-team monsters whose tribe is Animal, alive or not, and passes when that count is
/// strictly below args; a null playerTeam returns false. Two animals pass args 3 and fail args 2.
/// </summary>
public class EnemyThinkLesserAnimalTribeCount : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.LesserAnimalTribeCount; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		if (playerTeam == null)
		{
			return false;
		}

		int animalCount = 0;

		foreach (MonsterController monsterController in playerTeam.GetControllers())
		{
			if (monsterController.Status.Tribe.Tribe == eMonsterTribe.Animal)
			{
				animalCount++;
			}
		}

		return animalCount < args;
	}
}
