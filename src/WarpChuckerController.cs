/*
 * On a ball collision, the controller plays the animator and moves the ball to the model's Pair
 * position. It then runs the base collision handling.
 */
using UnityEngine;

public class WarpChuckerController : GimmickBaseController
{
	AnimatorPlayer animatorPlayer;
	WarpChuckerModel warp;
	
	protected override void Awake ()
	{
		base.Awake ();
		
		warp = gimmickModel as WarpChuckerModel;
	}
	
	protected override void Start ()
	{
		animatorPlayer = this.gameObject.GetComponent< AnimatorPlayer >();
		base.Start ();
	}
	
	protected override void OnCollisionBall (BallController ballController)
	{
		// Needs an AnimatorPlayer, fetched in Start, on this object.
		animatorPlayer.Play();
		
		ballController.Move (warp.Pair.gameObject.transform.position);
		
		base.OnCollisionBall (ballController);
	}
}
