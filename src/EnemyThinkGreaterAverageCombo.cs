/*
 * Averages the KPI's InChuckerHistories, truncates the result to int and passes when args is at
 * most that value: an average of 3.8 becomes 3, so args 4 fails.
 */
using System.Linq;

public class EnemyThinkGreaterAverageCombo : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.GreaterAverageCombo; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		int averageCombo = (int)AbstractManager<GameManager>.GetInstance().KPI.InChuckerHistories.Average();
		if (args <= averageCombo)
		{
			return true;
		}
		return false;
	}
}
