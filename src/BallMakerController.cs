/*
 * Turns ball hits into bursts of new balls. Each hit lowers mLife. When mLife reaches zero it is
 * refilled from the model's Life and OpneTask runs. OpneTask plays animation 0 and spawns
 * BallCount balls at BaseObject with a random offset and tilt, pushing each along its tilted up
 * direction. It then waits CoolTime, plays animation 1 and reopens. While isOpen is set, hits are
 * ignored entirely, including the base hit handling.
 */
using UnityEngine;
using System.Collections;

public class BallMakerController : GimmickBaseController {

	#region フィールド
	private BallMakerModel ballMakerModel;
	private AnimationPlayer animationPlayer;

	private int mLife;
	private bool isOpen;
	#endregion

	#region MonoBehaviour
	protected override void Awake(){
        base.Awake();
	}

	protected override void Start()
	{
		base.Start();

		// The model and animation player are looked up in Start, so they are still unset during
		// the first OnEnable.
		ballMakerModel = this.gameObject.GetComponent<BallMakerModel>();

		animationPlayer = this.gameObject.ReliableGetComponent<AnimationPlayer>();

		mLife = this.ballMakerModel.Life;
	}

	/// <summary>
	/// Unity calls OnEnable before Start, so on the first enable animationPlayer is null and only
	/// isOpen is reset.
	/// </summary>
	void OnEnable(){
		if( animationPlayer != null ){
			animationPlayer.RePlay(1);
		}
		isOpen = false;
	}

	void Update(){

	}

	/// <summary>
	/// ボールが当たったらボールを射出するように
	/// </summary>
	protected override void OnCollisionBall (BallController ballController)
	{
		if(isOpen)
			return;

		base.OnCollisionBall (ballController);
		mLife--;
		// Example: with Life 3, every third hit that arrives while closed starts a burst.
		if(mLife <= 0){
			mLife = ballMakerModel.Life;

			StartCoroutine( OpneTask() );
		}
		else{

		}
	}
	#endregion

	#region メソッド
	IEnumerator OpneTask(){
		float bevel = 0;
		isOpen = true;

		if( animationPlayer != null ){
			animationPlayer.RePlay(0);
		}
		for(int i= 0; i < ballMakerModel.BallCount; ++i){
			GameObject obj = BallFactory.GetInstance().GetBall((int)ballMakerModel.BallTag);
			// The ball is parented to the maker only while its rotation is set, then detached
			// again below.
			obj.transform.parent = ballMakerModel.transform;
			obj.transform.position = ballMakerModel.BaseObject.transform.position;
			// Adds a random offset of ±Range_X and ±Range_Y, shifted 0.05 down and 0.39 forward in
			// z. Example: Range_X 0.2 gives an x offset between -0.2 and 0.2.
			obj.transform.position += new Vector3(Random.Range(-ballMakerModel.Range_X,ballMakerModel.Range_X), Random.Range(-ballMakerModel.Range_Y, ballMakerModel.Range_Y) -0.05f, 0.39f);
			obj.SetActive(true);
			bevel = Random.Range(-ballMakerModel.Bevel,ballMakerModel.Bevel);
			Quaternion rot = Quaternion.Euler(new Vector3(0f,0f,bevel));
            // The random tilt is combined with BaseObject's local rotation, so rotations of
            // BaseObject's parents do not affect the launch direction.
            obj.rigidbody2D.transform.rotation = rot * ballMakerModel.BaseObject.transform.localRotation;
			Vector2 dir = obj.rigidbody2D.transform.up;
			// The force is along the tilted up axis, with magnitude Power because up is a unit
			// vector.
			Vector2 force = dir * ballMakerModel.Power;
			obj.rigidbody2D.gravityScale = 1.5f;
			obj.rigidbody2D.AddForce(force);
			// Rotation is reset after the force is computed, so the ball leaves upright but keeps
			// the tilted push.
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.parent = null;
			if( 0 < ballMakerModel.ShotWaitTime ){
				// Waits a random 0..ShotWaitTime between shots. With zero or less, every ball
				// spawns in the same frame.
				yield return new WaitForSeconds(Random.Range(0, ballMakerModel.ShotWaitTime));
			}
		}

		// isOpen stays true through the cooldown, so hits during CoolTime are ignored.
		yield return new WaitForSeconds(ballMakerModel.CoolTime);

		if( animationPlayer != null ){
			animationPlayer.Play(1);
		}

		isOpen = false;
	}
	#endregion
}
