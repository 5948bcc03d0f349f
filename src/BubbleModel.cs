/*
 * Moves a bubble upward with a random side drift and shake, and can catch balls. A caught ball
 * loses gravity and is pinned to the bubble every physics step. It is let go when any collider
 * leaves the trigger, when the ball is deactivated, when another ball is caught, or when the
 * bubble pops. The bubble pops when its lives run out or its rise ends. BubbleCoolTask then
 * releases the ball, hides the bubble and restarts the motion after CoolTime. ballCatch and ball
 * are set together on a catch and are cleared together only in ReleaseBall.
 */
using UnityEngine;
using System.Collections;

public class BubbleController : GimmickBaseController
{
	BubbleModel bubbleModel;
	int mLife;
	CircleCollider2D collider2d;
	
	float mTime;
	//キャッチフラグ
	bool ballCatch = false;
	Vector3 base_pos;
	GameObject ball;
	float collider_radius;
	const float bure = 1.0f;
	
	
	Transform bubbleTransform;
	Transform gimmickTransform;
	
	protected override void Awake ()
	{
		base.Awake();
	}
	
	protected override void Start ()
	{
		base.Start ();
		bubbleModel = gameObject.GetComponent<BubbleModel>();
		mLife = bubbleModel.Life;
		collider2d = bubbleModel.BubbleObject.GetComponentInChildren<CircleCollider2D>();
		bubbleTransform = bubbleModel.BubbleObject.transform;
		base_pos = bubbleTransform.localPosition;
		collider_radius = collider2d.radius;
		bubbleModel.BubbleObject.SetActive(false);
		var scr = gameObject.GetComponent<SeekTimeScript>();
		if(scr != null)
		{	
			var time1 = scr.SeekTime[0];
			var time2 = scr.SeekTime[1];
			StartCoroutine(BubbleMoveXTask(time1));
			StartCoroutine(BubbleMoveTask(time2));
		}
		else
		{
			StartCoroutine(BubbleMoveTask(0.0f));
			StartCoroutine(BubbleMoveXTask(0.0f));
		}
	}

	void Update()
	{
		// If a caught ball is deactivated elsewhere, it is released so its gravity comes back and
		// the reference is dropped.
		if(ballCatch == false || ball == null || isPauseOn == true)
			return;
		if(ball.activeSelf == false && ballCatch == true)
		{
			ReleaseBall();
		}

	}
	
	void FixedUpdate()
	{
		if(ballCatch == false || ball == null || isPauseOn == true)
			return;
	   	// Runs every physics step, so the gravity-free ball keeps following the moving bubble.
	   	ball.rigidbody2D.position = (Vector2)bubbleTransform.position;
	}
	
	protected override void OnCollisionBall (BallController ballController)
	{
		var rigidbody = ballController.gameObject.rigidbody2D;
		if(rigidbody.gravityScale == 0) // 一度捕らえていたら当たり判定を出さない
			return;
 
		base.OnCollisionBall (ballController);

		// With Life 1, the first hit pops the bubble without a catch, so catching needs Life 2 or
		// more. Example with Life 2: the first ball is caught and mLife becomes 1, and the next
		// other ball pops it.
		if(mLife <= 1)
		{
			StopAllCoroutines();
			StartCoroutine(BubbleCoolTask());
			mLife = bubbleModel.Life;
		}
		else
		{
			if(bubbleModel.IsBallCatch == true)
			{
				var ballTransform = ballController.gameObject.transform;
				// Both bodies move to the midpoint of their positions, and each keeps its own Z.
				// Example: a bubble at (0,2) and a ball at (2,0) both move to (1,1).
				var middle = bubbleTransform.position + ballTransform.position;
				middle /= 2.0f;
				middle.z = 0.0f;
				middle.z = bubbleTransform.position.z;
				bubbleTransform.position = middle;
				
				middle.z = ballTransform.position.z;
				ballTransform.position = middle;

				if(ballCatch == false)
				{	
					rigidbody.gravityScale = 0.0f;
					rigidbody.velocity = Vector2.zero;
				}
				else
				{
					// The held ball gets half of the new ball's velocity and is released, and the
					// new ball is then caught in its place.
					ball.rigidbody2D.velocity = rigidbody.velocity * 0.5f;
					ReleaseBall(); //手を離す
					rigidbody.gravityScale = 0.0f;
					rigidbody.velocity = Vector2.zero;
				}
		 		ballCatch = true;
				ball = ballController.gameObject;
			}
			mLife--;
		}
	}
	
	void OnTriggerExit2D(Collider2D other)
	{
		// Any collider leaving the trigger releases the held ball, not only the held ball itself.
		ReleaseBall();
	}
		
	IEnumerator BubbleMoveTask(float time)
	{
		var pos = (Vector3)Vector2.zero;
		bubbleTransform.localPosition = base_pos;
		while(time < bubbleModel.Y_MoveTime)
		{
			if(isPauseOn == false)
			{
				if(bubbleModel.BubbleObject.activeSelf == false)
					bubbleModel.BubbleObject.SetActive(true);
				pos.y = Mathf.Lerp(0.0f, bubbleModel.Y_Length, (time / bubbleModel.Y_MoveTime) );
				bubbleTransform.SetY(pos.y + base_pos.y);
				time += Time.deltaTime;
			}
			yield return 0;
		}
		// Snaps to the full height, because the loop ends before time is exactly Y_MoveTime.
		bubbleTransform.SetY(bubbleModel.Y_Length + base_pos.y);
		yield return 0;
		StartCoroutine(BubbleCoolTask());
	}

	//バブル泡がいなくなっているときの処理
	//クールタイム後に再び登場
	IEnumerator BubbleCoolTask()
	{
		// Releasing before hiding gives the ball its gravity back, so it does not stay frozen in
		// the air.
		ReleaseBall();
		bubbleModel.BubbleObject.SetActive(false);
		yield return new WaitForSeconds(bubbleModel.CoolTime);
		StopAllCoroutines();
		mLife = bubbleModel.Life;
		StartCoroutine(BubbleMoveTask(0.0f));
		StartCoroutine(BubbleMoveXTask(0.0f));
	}
	
	IEnumerator BubbleMoveXTask(float time)
	{
		float shake = Random.Range(bubbleModel.X_Start_Shake_Min, bubbleModel.X_Start_Shake_Max);
		var pos = (Vector3)Vector2.zero;
		while(time < bubbleModel.Start_Move_Time)
		{
			if(isPauseOn == false)
			{
				pos.x = Mathf.Lerp(0, shake, (time / bubbleModel.Start_Move_Time) );
				bubbleTransform.SetX(pos.x);
				time += Time.deltaTime;
			}
			yield return 0;
		}
		bubbleTransform.SetX(shake);
		StartCoroutine(BubbleShakeTask(bure));
	}
	
	IEnumerator BubbleShakeTask(float bure)
	{
		float shake = Random.Range(0, 0.1f);
		float shake_time = Random.Range(0.1f, 0.2f);
		float time = 0.0f;
		
		var shake_pos = bubbleTransform.localPosition;
		
		while(time < shake_time)
		{
			if(isPauseOn == false)
			{
				var pos = Mathf.Lerp(0, shake, (time / shake_time) );
				bubbleTransform.SetX(shake_pos.x + pos * bure);
				time += Time.deltaTime;
			}
			yield return 0;
		}
		bure = bure * -1.0f;
		StartCoroutine(BubbleShakeTask(bure));
	}
	
	void ReleaseBall()
	{
		if(ballCatch == false)
			return;
			
		ballCatch = false;
		// Gravity is set to 1 on release, whatever the ball had before it was caught.
		ball.rigidbody2D.gravityScale = 1.0f;
		ball = null;
	}
}

public class BubbleModel : GimmickBaseModel
{
	public GameObject BubbleObject;
	public int Life = 1;
	public float Y_MoveTime;
	public float Y_Length = 1.0f;
	public bool IsBallCatch;
	public float X_Start_Shake_Min;
	public float X_Start_Shake_Max;
	public float CoolTime;
	public float Start_Move_Time;
	
	protected override void Awake()
	{
		DefaultEndurance = -1;
		var ctrl = gameObject.AddComponent<BubbleController>();
		base.Awake ();
		ctrl.enabled = true; //import ctr
	}
	
	public override void CopyParams (GimmickBaseModel source)
	{
		base.CopyParams (source);
		BubbleModel s = (source as BubbleModel);
		//override
		this.BubbleObject = s.BubbleObject;
		this.Life = s.Life;
		this.Y_MoveTime = s.Y_MoveTime;
		this.Y_Length = s.Y_Length;
		this.IsBallCatch = s.IsBallCatch;
		this.X_Start_Shake_Min = s.X_Start_Shake_Min;
		this.X_Start_Shake_Max = s.X_Start_Shake_Max;
		this.CoolTime = s.CoolTime;
		this.Start_Move_Time = s.Start_Move_Time;
	}
}
