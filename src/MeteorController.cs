/*
 * Each hit lowers the count and reaches the base handler. At zero the hide animation plays and
 * HideObject is hidden 0.25 s later. The object is shown again after RefleshTime, and the count
 * comes back half a second after that.
 */
using UnityEngine;
using System.Collections;

public class MeteorController : GimmickBaseController {

	private int remainingCount;
	private MeteorModel fireRock;

	protected override void Awake()
	{
		base.Awake();
		fireRock = gimmickModel as MeteorModel;
		remainingCount = fireRock.BreakedCount;
	}

	protected override void OnCollisionBall(BallController ballController)
	{
		if(0 < remainingCount)
		{
			remainingCount --;
			base.OnCollisionBall(ballController);
			
			if(remainingCount <= 0)
			{
				StartCoroutine(WaitRefreshTask());
			}
		}
	}

	private IEnumerator WaitRefreshTask()
	{
		var remainningTime = fireRock.RefleshTime;

		if(hideAnimationID.IsValid)
			gimmickModel.AnimationObject.animation.Play(hideAnimationID.Value);

		yield return new WaitForSeconds(0.25f);

		fireRock.HideObject.SetActive(false);

		// With the default RefleshTime of 1, hits are ignored for about 0.25 + 1 + 0.5 = 1.75
		// seconds.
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
