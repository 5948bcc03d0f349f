/*
 * Same hit-counting ball burst as BallMakerController: mLife counts down per hit, and at zero
 * OpneTask spawns BallCount balls, waits CoolTime and reopens. The difference is that each ball's
 * launch direction combines the random tilt with BaseObject's world rotation, so a rotated parent
 * also turns the shots. isOpen blocks all hits from the start of a burst until its cooldown ends.
 */
using UnityEngine;
using System.Collections;

public class BallMakerController2 : GimmickBaseController {

	#region フィールド
	private BallMakerModel2 ballMakerModel;
	private AnimationPlayer animationPlayer;

	private int mLife;
	private bool isOpen;
    private Quaternion base_rotation;
	#endregion

	#region MonoBehaviour
	protected override void Awake(){
        base.Awake();
	}

	protected override void Start()
	{
		base.Start();

		ballMakerModel = this.gameObject.GetComponent<BallMakerModel2>();

		animationPlayer = this.gameObject.ReliableGetComponent<AnimationPlayer>();

		mLife = this.ballMakerModel.Life;

        // Records the maker's local rotation at start. OpneTask refreshes it before each shot.
        base_rotation = ballMakerModel.transform.localRotation;
	}

	/// <summary>
	/// Runs before Start on the first enable, so animationPlayer is null then and only isOpen is
	/// cleared.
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
		// Example: with Life 2, the second hit since the last burst starts a new one and refills
		// mLife to 2.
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
            base_rotation = ballMakerModel.transform.localRotation;

			// Temporary parenting under the maker. It is undone after the force is applied.
			obj.transform.parent = ballMakerModel.transform;
			obj.transform.position = ballMakerModel.BaseObject.transform.position;
			// Random offset of ±Range_X and ±Range_Y, with an extra -0.05 in y and +0.39 in z.
			obj.transform.position += new Vector3(Random.Range(-ballMakerModel.Range_X,ballMakerModel.Range_X), Random.Range(-ballMakerModel.Range_Y, ballMakerModel.Range_Y) -0.05f, 0.39f);
			obj.SetActive(true);

			bevel = Random.Range(-ballMakerModel.Bevel,ballMakerModel.Bevel);
			Quaternion rot = Quaternion.Euler(new Vector3(0f,0f,bevel));
			 // World rotation of BaseObject plus a random tilt in ±Bevel degrees. Example: Bevel
			 // 10 tilts each shot by up to 10 degrees either way.
			 obj.rigidbody2D.transform.rotation = rot * ballMakerModel.BaseObject.transform.rotation;

            //回転しているので回転したとおりの力が加わるはず
            Vector2 dir = obj.rigidbody2D.transform.up;
            
			// Power scales the unit up vector, so it is the force's magnitude.
			Vector2 force = dir * ballMakerModel.Power;
			obj.rigidbody2D.gravityScale = 1.5f;
			obj.rigidbody2D.AddForce(force);
            

			obj.transform.localRotation = Quaternion.identity;	//回転を元に戻しておく
			obj.transform.parent = null;

			if( 0 < ballMakerModel.ShotWaitTime ){
				// Random gap of 0..ShotWaitTime per shot. With zero or less, all balls are
				// launched in one frame.
				yield return new WaitForSeconds(Random.Range(0, ballMakerModel.ShotWaitTime));
			}
		}

		// Hits are still ignored during the cooldown because isOpen is cleared only afterwards.
		yield return new WaitForSeconds(ballMakerModel.CoolTime);

		if( animationPlayer != null ){
			animationPlayer.Play(1);
		}

		isOpen = false;
	}
	#endregion
}
