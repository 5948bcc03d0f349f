/*
 * Counts ball hits down from the model's Life. On reaching zero, it plays the opening animation
 * and ejects BallCount balls from RotationObject. Each ball gets random position offsets and is
 * rotated by a random angle within Bevel on top of RotationObject's rotation. It is then pushed
 * along its up direction with Power. isOpen ignores hits from the start of the opening until one
 * second after the last ball.
 */
using UnityEngine;
using System.Collections;

public class TansuController : GimmickBaseController {
	
	private TansuModel tansuModel;
	private AnimationPlayer animationPlayer;

	private int mLife;
	private bool isOpen;
	private float refreshTime = 1.25f;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	protected void Awake()
	{
		base.Awake();
	}

	protected void Start()
	{
		base.Start();

		tansuModel = base.gameObject.GetComponent<TansuModel>();

		animationPlayer = base.gameObject.ReliableGetComponent<AnimationPlayer>();
		mLife = tansuModel.Life;
	}
	
	private void Update()
	{

	}
	
	protected override void OnCollisionBall( BallController ballController )
	{
		if( isOpen ){ return; }

		base.OnCollisionBall( ballController );
		// With a Life of 1, every accepted hit opens the gimmick; the counter is refilled before
		// the coroutine starts.
		mLife --;
		if ( mLife <= 0 ) {
			mLife = tansuModel.Life;
			StartCoroutine( OpneTask() );
		} else {

		}
	}

	private IEnumerator OpneTask()
	{	
		float bevel = 0;
		isOpen = true;
		animationPlayer.Play( 0 );
		yield return new WaitForSeconds( 0.15f );
		//ボール生成
		for ( int i = 0; i < tansuModel.BallCount; i++ ) {
			GameObject ball = AbstractFactory< BallFactory >.GetInstance().GetBall( 6 ) ;

			ball.transform.parent = tansuModel.transform;
			ball.transform.position = tansuModel.RotationObject.transform.position;
			ball.transform.position += new Vector3( Random.Range( -tansuModel.Range_X ,  tansuModel.Range_X ), Random.Range( -tansuModel.Range_Y ,  tansuModel.Range_Y ) - 0.05f, 0.39f );
			ball.SetActive( true );
			
			bevel = Random.Range( -tansuModel.Bevel , tansuModel.Bevel );
			Quaternion q = Quaternion.Euler( 0, 0 ,bevel );
			ball.rigidbody2D.transform.rotation = q * tansuModel.RotationObject.transform.localRotation;

			Vector2 dir = ball.rigidbody2D.transform.up;
			Vector2 force = dir * tansuModel.Power;

			ball.rigidbody2D.gravityScale = 1.5f;
			ball.rigidbody2D.AddForce( force );

			yield return new WaitForSeconds( Random.Range( 0f, tansuModel.ShotWaitTime ) );
		}

		yield return new WaitForSeconds( 1.0f );

		isOpen = false;
	}

}
