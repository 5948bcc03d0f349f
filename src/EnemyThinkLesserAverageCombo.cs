/*
 * Truncates the average of the KPI's InChuckerHistories to int and passes when it is strictly
 * below args: an average of 2.9 becomes 2, so args 3 passes.
 */
using System.Linq;

public class EnemyThinkLesserAverageCombo : EnemyThink
{
	public override int ID
	{
		get { return (int)eEnemyThinkType.LesserAverageCombo; }
	}

	public override bool IsAction(MonsterTeamController playerTeam, MonsterTeamController enemyTeam, EnemyController thisController)
	{
		int averageCombo = (int)AbstractManager<GameManager>.GetInstance().KPI.InChuckerHistories.Average();
		if (averageCombo < args)
		{
			return true;
		}
		return false;
	}
}
