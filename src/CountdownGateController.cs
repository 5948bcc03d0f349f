/*
 * Drives a gate from animator events. When the AnimatorStateChecker fires, a coroutine clears
 * CloseTag and waits OpenTime. It then plays animation 1 through AnimatorPlayer, waits CloseTime
 * and sets CloseTag. With the defaults the sequence takes 1.5 + 0.5 = 2 seconds.
 */
using UnityEngine;
using System.Collections;

public class CountdownGateController : GimmickBaseController {
	private const string OpenTag = "IsClosing";
	private const string CloseTag = "IsOpen";

	private Animator animator;
	private AnimatorStateChecker stateChecker;
	private AnimatorPlayer animatorPlayer;

	private CountdownGateModel gateModel;

	protected override void Awake ()
	{
		base.Awake ();
		gateModel = gimmickModel as CountdownGateModel;

		animator = GetComponent<Animator>();
		animator.SetBool(OpenTag, false);

		stateChecker = GetComponent<AnimatorStateChecker>();
		// Every event starts its own coroutine and does not stop earlier ones, so events that
		// arrive during a running sequence get overlapping timers.
		stateChecker.OnTriggerEvent = OnOpenEvent;

		animatorPlayer = GetComponent<AnimatorPlayer>();
	}

	private void OnOpenEvent(string tag)
	{
		StartCoroutine(WaitOpenTime());
	}

	private IEnumerator WaitOpenTime()
	{
		animator.SetBool(CloseTag, false);
		var remainingTime = gateModel.OpenTime;
		while(0 < remainingTime)
		{
			remainingTime -= Time.deltaTime;
			yield return 0;
		}
		animatorPlayer.Play(1);

		remainingTime = gateModel.CloseTime;
		while(0 < remainingTime)
		{
			remainingTime -= Time.deltaTime;
			yield return 0;
		}
		animator.SetBool(CloseTag, true);
	}
}
