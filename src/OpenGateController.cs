using UnityEngine;

public class OpenGateController : GimmickBaseController {

	private bool toggle;
	private Animator animator;
	private int openAnimationHash;
	private int closeAnimationHash;
	private OpenGateModel openGate;

	/// <summary>
	/// The start state comes from IsOpenStart, and toggle starts from it, so the first hit
	/// flips that state.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		openGate = gimmickModel as OpenGateModel;
		toggle = openGate.IsOpenStart;
		animator = gameObject.GetComponent<Animator>();
		openAnimationHash = Animator.StringToHash("Base Layer.opengate");
		closeAnimationHash = Animator.StringToHash("Base Layer.open_gate_close");

		if(openGate.IsOpenStart)
			animator.Play(openAnimationHash);
		else
			animator.Play(closeAnimationHash);
	}

	/// <summary>
	/// Each hit flips the gate between open and closed.
	/// </summary>
	protected override void OnCollisionBall(BallController ballController)
	{
		toggle = !toggle;
		if(toggle)
		{
			animator.Play(openAnimationHash);
		}
		else
		{
			animator.Play(closeAnimationHash);
		}

		base.OnCollisionBall(ballController);
	}
}
