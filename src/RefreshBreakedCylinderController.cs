/*
 * Counts hits down from BreakEndurance; at zero HideObject is hidden and a coroutine stops
 * RefleshAnimation. It waits RefreshTime, plays animation 0, waits a fixed five seconds and
 * disables the animation player. It then shows HideObject and, a frame later, restores the count.
 */
using UnityEngine;
using System.Collections;

public class RefreshBreakedCylinderController : GimmickBaseController {
	
	private int refleshEndurance;
	private RefreshBreakedCylinderModel cylinder;

	protected override void Awake()
	{
		base.Awake();
		cylinder = gimmickModel as RefreshBreakedCylinderModel;
		refleshEndurance = cylinder.BreakEndurance;
	}

	protected override void OnCollisionBall(BallController ballController)
	{
		if(0 < refleshEndurance)
		{
			refleshEndurance --;
			
			if(refleshEndurance <= 0)
			{
				cylinder.HideObject.SetActive(false);
				StartCoroutine(ReflashTask());
			}
		}
		// The base handler runs on every hit, including hits while the cylinder is down. With the
		// defaults it stays down for about 4 + 5 = 9 seconds.
		base.OnCollisionBall(ballController);
	}

	private IEnumerator ReflashTask()
	{
		yield return 0;

		cylinder.RefleshAnimation.Stop();
		var remainingTime = cylinder.RefreshTime;
		while(0 < remainingTime)
		{
			remainingTime -= Time.deltaTime;
			yield return 0;
		}
		cylinder.RefleshAnimation.Play(0);

		remainingTime = 5.0f;
		while(0 < remainingTime)
		{
			remainingTime -= Time.deltaTime;
			yield return 0;			
		}
		
		cylinder.RefleshAnimation.enabled = false;
		cylinder.HideObject.SetActive(true);

		yield return 0;
		refleshEndurance = cylinder.BreakEndurance;
	}
}
