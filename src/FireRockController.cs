/*
 * Counts hits down from BreakedCount. The hit that reaches zero hides HideObject and starts a
 * refresh. After RefleshTime the refresh shows the object again with the show animation, and half
 * a second later it restores the count.
 */
using UnityEngine;
using System.Collections;

public class FireRockController : GimmickBaseController {

	private int remainingCount;
	private FireRockModel fireRock;

	protected override void Awake()
	{
		base.Awake();
		fireRock = gimmickModel as FireRockModel;
		remainingCount = fireRock.BreakedCount;
	}

	protected override void OnCollisionBall(BallController ballController)
	{
		// While the count is zero, hits are dropped entirely, base handler included, until the
		// refresh finishes.
		if(0 < remainingCount)
		{
			remainingCount --;
			
			if(remainingCount <= 0)
			{
				fireRock.HideObject.SetActive(false);
				StartCoroutine(WaitRefreshTask());
			}
			base.OnCollisionBall(ballController);
		}
	}

	private IEnumerator WaitRefreshTask()
	{
		var remainningTime = fireRock.RefleshTime;
		while(0 < remainningTime)
		{
			remainningTime -= Time.deltaTime;
			yield return 0;
		}

		fireRock.HideObject.SetActive(true);
		if(showAnimationID.IsValid)
		{
			animation.Play(showAnimationID.Value);
		}

		yield return new WaitForSeconds(0.5f);
		remainingCount = fireRock.BreakedCount;
	}
}
