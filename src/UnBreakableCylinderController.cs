/*
 * Runs a timed loop that does not react to hits. The broken phase hides HideObject, plays reset
 * animation 2, waits BreakTime, plays animation 0 and waits six seconds. The fresh phase then
 * shows HideObject for RefreshTime. IsOpenStart picks which phase runs first.
 */
using UnityEngine;
using System.Collections;

public class UnBreakableCylinderController : GimmickBaseController {

	private const int ResetAnimationIndex = 2;
	private UnBreakableCylinderModel unBreakable;

	protected override void Awake()
	{
		base.Awake();
		unBreakable = gimmickModel as UnBreakableCylinderModel;
	}

	protected override void Start()
	{
		base.Start();
		if(unBreakable.IsOpenStart)
		{
			StartCoroutine(WaitBreakedTask());
		}
		else
		{
			StartCoroutine(WaitFreshTask());
		}
	}

	private IEnumerator WaitBreakedTask()
	{
		yield return 0;

		unBreakable.RefleshAnimation.Play(ResetAnimationIndex);
		unBreakable.HideObject.SetActive(false);

		var time = unBreakable.BreakTime;
		while(0 < time)
		{
			time -= Time.deltaTime;
			yield return 0;
		}

		unBreakable.RefleshAnimation.Play(0);
		yield return new WaitForSeconds(6.0f);
		
		// Each phase starts the next as a new coroutine, so a single loop runs for as long as the
		// component lives. With the defaults the object is hidden for about 8 seconds and shown
		// for 4.
		StartCoroutine(WaitFreshTask());
	}

	private IEnumerator WaitFreshTask()
	{
		unBreakable.HideObject.SetActive(true);

		var time = unBreakable.RefreshTime;
		while(0 < time)
		{
			time -= Time.deltaTime;
			yield return 0;
		}
		
		StartCoroutine(WaitBreakedTask());
	}
}
