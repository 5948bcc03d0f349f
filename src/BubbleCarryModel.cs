/*
 * Moves a bubble that carries a gimmick object upward with a random side drift. After enough hits,
 * or when the rise ends, it hides both objects and brings them back after a cool-down. Start hides
 * the objects and launches BubbleMoveTask, which raises the bubble and keeps the gimmick on it,
 * and BubbleMoveXTask, which drifts sideways and then hands over to an endless left-right shake.
 * Both paths end in BubbleCoolTask, whose StopAllCoroutines ends the shake before restarting both
 * moves. Pausing freezes the timers without ending the coroutines.
 */
using UnityEngine;
using System.Collections;

public class BubbleCarryController : GimmickBaseController
{
	BubbleCarryModel bubbleModel;
	/// <summary>
	/// Hits left before the bubble pops; it is reset to Life on each pop and each cool-down.
	/// </summary>
	int mLife;
	
	float mTime;
	Vector3 base_pos;
	/// <summary>
	/// Starting shake direction; BubbleShakeTask flips its sign after every swing.
	/// </summary>
	const float bure = 1.0f;
	
	GameObject breakEffect;
	
	Transform bubbleTransform;
	Transform gimmickTransform;
	
	protected override void Awake ()
	{
		base.Awake();
	}
	
	protected override void Start ()
	{
		base.Start ();
		bubbleModel = gameObject.GetComponent<BubbleCarryModel>();
		if(gimmickModel.EffectPrefab != null)
		{
			breakEffect = Instantiate(gimmickModel.EffectPrefab) as GameObject;
			breakEffect.transform.parent = gameObject.transform;
			breakEffect.SetActive(false);
		}
		mLife = bubbleModel.Life;
		gimmickTransform = bubbleModel.GimmickObject.transform;
		bubbleTransform = bubbleModel.BubbleObject.transform;
		base_pos = bubbleTransform.localPosition;
		bubbleModel.BubbleObject.SetActive(false);
		// Both objects stay hidden until the first unpaused frame of BubbleMoveTask shows them.
		bubbleModel.GimmickObject.SetActive(false);
		var scr = gameObject.GetComponent<SeekTimeScript>();
		if(scr != null)
		{	
			// SeekTime[0] seeds the X drift and SeekTime[1] seeds the rise, so a placed bubble can
			// start partway through. The array needs at least two entries.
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
		if(isPauseOn == true)
			return;
	}
	
	protected override void OnCollisionBall (BallController ballController)
	{
		var rigidbody = ballController.gameObject.rigidbody2D;
		if(rigidbody.gravityScale == 0) // 一度捕らえていたら当たり判定を出さない
			return;
 
		base.OnCollisionBall (ballController);

		// Example with Life 3: the first two hits drop mLife to 2 and then 1, and the third starts
		// the pop. StopAllCoroutines ends the rise and shake first.
		if(mLife <= 1) // 一度当たったら
		{
			StopAllCoroutines();
			StartCoroutine(SetGimmickTask());
			mLife = bubbleModel.Life;
		}
		else
		{
			mLife--;
		}
	}
	
	void OnTriggerExit2D(Collider2D other)
	{

	}
		
	IEnumerator BubbleMoveTask(float time)
	{
		var pos = (Vector3)Vector2.zero;
		bubbleTransform.localPosition = base_pos;
		// time starts at the seek offset, so a larger start skips part of the rise. A Y_MoveTime
		// of zero or less skips the loop and goes straight to the cool-down.
		while(time < bubbleModel.Y_MoveTime)
		{
			if(isPauseOn == false)
			{
				if(bubbleModel.BubbleObject.activeSelf == false)
				{
					bubbleModel.BubbleObject.SetActive(true);
					bubbleModel.GimmickObject.SetActive(true);
				}
				// Example: Y_Length 1, Y_MoveTime 2 and time 0.5 put the bubble 0.25 above
				// base_pos.
				pos.y = Mathf.Lerp(0.0f, bubbleModel.Y_Length, (time / bubbleModel.Y_MoveTime) );
				bubbleTransform.SetY(pos.y + base_pos.y);
				time += Time.deltaTime;
				// The gimmick is moved to the bubble's world position every unpaused frame, so it
				// rides the bubble.
				gimmickTransform.position = bubbleTransform.position;
			}
			yield return 0;
		}
		yield return 0;
		StartCoroutine(BubbleCoolTask());
	}

	//バブル泡がいなくなっているときの処理
	//クールタイム後に再び登場
	IEnumerator BubbleCoolTask()
	{
		bubbleModel.BubbleObject.SetActive(false);
		bubbleModel.GimmickObject.SetActive(false);

		if(bubbleModel.EffectPrefab != null)
		{
			// Only the effect's position has Z zeroed; the gimmick object itself is not moved.
			Vector3 p = bubbleModel.GimmickObject.transform.position;
			p.z = 0.0f;
			breakEffect.transform.position = p;
			breakEffect.SetActive(true);
		}
		// The StopAllCoroutines after the wait also ends the endless shake loop, so the new move
		// tasks do not stack on old ones.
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
				// X is set from 0 toward the random target over Start_Move_Time; a Start_Move_Time
				// of zero or less jumps straight to the target.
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
		// Each swing draws a new amplitude up to 0.1 and a duration of 0.1 to 0.2 seconds,
		// measured from where the bubble stands now.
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
		// The sign flips so the next swing goes the other way; only StopAllCoroutines ends this
		// chain.
		bure = bure * -1.0f;
		StartCoroutine(BubbleShakeTask(bure));
	}
	
	//ギミックに変化するまでの待ち
	IEnumerator SetGimmickTask()
	{
		float time = 0.0f;
		
		bubbleModel.BubbleObject.SetActive(false);
		// Paused frames add no time, so SetTime counts only unpaused play before the cool-down.
		while(time < bubbleModel.SetTime)
		{
			if(isPauseOn == false)
			{
				time += Time.deltaTime;
			}
			yield return 0;
		}
		StartCoroutine(BubbleCoolTask());
	}
}

public class BubbleCarryModel : GimmickBaseModel
{
	public GameObject BubbleObject;
	public GameObject GimmickObject;
	public int Life = 1;
	public float Y_MoveTime;
	public float Y_Length = 1.0f;
	public float X_Start_Shake_Min;
	public float X_Start_Shake_Max;
	public float CoolTime;
	public float Start_Move_Time;
	public float SetTime;
	
	protected override void Awake()
	{
		DefaultEndurance = -1;
		var ctrl = gameObject.AddComponent<BubbleCarryController>();
		base.Awake ();
		ctrl.enabled = true; //import ctr
	}

	public override void CopyParams (GimmickBaseModel source)
	{
		base.CopyParams (source);
		BubbleCarryModel s = (source as BubbleCarryModel);
		//override
		this.BubbleObject = s.BubbleObject;
		this.GimmickObject = s.GimmickObject;
		this.Life = s.Life;
		this.Y_MoveTime = s.Y_MoveTime;
		this.Y_Length = s.Y_Length;
		this.X_Start_Shake_Min = s.X_Start_Shake_Min;
		this.X_Start_Shake_Max = s.X_Start_Shake_Max;
		this.CoolTime = s.CoolTime;
		this.Start_Move_Time = s.Start_Move_Time;
		this.SetTime = s.SetTime;
	}
}
