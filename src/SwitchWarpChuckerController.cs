/*
 * When a ball hits this gimmick, the controller plays the animation, stops the ball and warps it.
 * Successive hits alternate between the model's Pair1 and Pair2. The switch starts at ONE, so the
 * first hit goes to Pair1.
 */
using UnityEngine;

public class SwitchWarpChuckerController : GimmickBaseController
{
	AnimatorPlayer animatorPlayer;
	SwitchWarpChuckerModel warp;
	private enum eSwitch { ONE, TWO };
	private eSwitch mSwitch;

	protected override void Awake ()
	{
		base.Awake ();
		
		warp = gimmickModel as SwitchWarpChuckerModel;
	}
	
	protected override void Start ()
	{
		// Fetched before base.Start; OnCollisionBall calls it without a null check, so the object
		// needs an AnimatorPlayer.
		animatorPlayer = this.gameObject.GetComponent< AnimatorPlayer >();
		base.Start ();
	}

	protected override void OnCollisionBall (BallController ballController)
	{
		animatorPlayer.Play();
		
		// Zeroes the velocity of the colliding ball.
		GameObject obj = ballController.gameObject;
		obj.rigidbody2D.velocity = Vector2.zero;

		// Example: hits one, two and three go to Pair1, Pair2 and Pair1.
		if (mSwitch == eSwitch.ONE) {
			mSwitch = eSwitch.TWO;
			ballController.Move (warp.Pair1.gameObject.transform.position);
		} else {
			mSwitch = eSwitch.ONE;
			ballController.Move (warp.Pair2.gameObject.transform.position);
		}

		base.OnCollisionBall (ballController);
	}
}
