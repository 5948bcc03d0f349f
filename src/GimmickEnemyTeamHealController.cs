/*
 * After Endurance hits, passes HealPoint negated (-500 by default) to the enemy team's PreDamage
 * for all targets, then calls Damage(0, All) and hides dummyParent. After RespawnTime it restores
 * both the counter and dummyParent.
 */
using UnityEngine;
using System.Collections;

public class GimmickEnemyTeamHealController : GimmickBaseController {

	GimmickEnemyTeamHealModel enemyModel;
	private int		gimmickEndurance;

	protected override void Start()
	{
		base.Start();
		enemyModel = gimmickModel as GimmickEnemyTeamHealModel;
		gimmickEndurance = enemyModel.Endurance;
	}

	protected override void OnCollisionBall(BallController ballController)
	{
		base.OnCollisionBall(ballController);
		
		// Hits while the counter is zero still reach the base handler but change nothing else.
		if(0 < gimmickEndurance)
		{
			gimmickEndurance --;
			
			if(gimmickEndurance <= 0 )
			{
				enemyTeam.PreDamage(-enemyModel.HealPoint,0, eAttackRange.All, true);
				enemyTeam.Damage(0,eAttackRange.All);
				enemyModel.dummyParent.SetActive(false);
				StartCoroutine(WaitTask());
			}
		}
	}
	
	private IEnumerator WaitTask()
	{
		yield return new WaitForSeconds(enemyModel.RespawnTime);
		gimmickEndurance = enemyModel.Endurance;
		enemyModel.dummyParent.SetActive(true);
	}
}
