/*
 * Opens a gate on a ball contact. The first contact plays the open state, schedules a close after
 * the model's WaitTime, and then runs the base OnCollisionBall. Contacts while the gate is open
 * return before that base handling. isOpen is cleared 0.5 seconds after the close state starts, so
 * with WaitTime 1 the gate ignores contacts for 1.5 seconds.
 */
using System.Collections;
using UnityEngine;

public class OpenGateOnTimeController : GimmickBaseController
{

	private bool isOpen;
	private Animator animator;
	private int openAnimationHash;
	private int closeAnimationHash;
	private OpenGateOnTimeModel openGate;

	protected override void Awake()
	{
		base.Awake();
		openGate = gimmickModel as OpenGateOnTimeModel;
		animator = gameObject.GetComponent<Animator>();
		openAnimationHash = Animator.StringToHash("Base Layer.opengate");
		closeAnimationHash = Animator.StringToHash("Base Layer.open_gate_close");
	}

	protected override void OnCollisionBall(BallController ballController)
	{
		if (isOpen)
		{
			return;
		}

		isOpen = true;
		animator.Play(openAnimationHash);
		StartCoroutine(WaitCloseTask());
		base.OnCollisionBall(ballController);
	}

	private IEnumerator WaitCloseTask()
	{
		yield return new WaitForSeconds(openGate.WaitTime);
		animator.Play(closeAnimationHash);
		yield return new WaitForSeconds(0.5f);
		isOpen = false;
	}
}
