/*
 * Runs a pocket gimmick that hides each touching object not tagged Ball. Once the required objects
 * are gone it spawns a clear ball and starts a cool-down, which puts every ball back at its start
 * with zero velocity. Awake records each ball's start position and gives each ball a hidden copy
 * of the effect, and CoolTask reads those back. When Timer is positive, RefreshTimer waits Timer
 * seconds and then runs CoolTask, which starts RefreshTimer again, so the reset repeats.
 * IsCoolTime blocks pocketing while a reset is pending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BilliardController : GimmickBaseController
{
	BilliardModel bModel;
	AnimationPlayer animationPlayer;
	/// <summary>
	/// Local start position of each ball, filled in Awake and restored by CoolTask.
	/// </summary>
	Dictionary<GameObject, Vector3> ball_base_pos_Dict = new Dictionary<GameObject, Vector3>();
	/// <summary>
	/// Holds one effect copy per ball, and stays empty when the model has no effect prefab, hence
	/// the ContainsKey checks.
	/// </summary>
	Dictionary<GameObject, GameObject> ball_effect_Dict = new Dictionary<GameObject, GameObject>();
	Vector3 nine_ball_base_pos;
	bool IsCoolTime = false;
	
	protected override void Awake()
	{
		base.Awake();
		bModel = gimmickModel as BilliardModel;
		animationPlayer = base.gameObject.ReliableGetComponent<AnimationPlayer>();
		foreach(var ball in bModel.BallObjects)
		{
			ball_base_pos_Dict.Add (ball, ball.transform.localPosition);
			if(gimmickModel.EffectPrefab == null)
				continue;
			var tmp_effect = Instantiate(gimmickModel.EffectPrefab) as GameObject;
			tmp_effect.transform.parent = ball.gameObject.transform;
			tmp_effect.SetActive(false);
			ball_effect_Dict.Add(ball, tmp_effect);
		}
		nine_ball_base_pos = bModel.NineBallObject.transform.localPosition;
	}
	
	protected override void Start()
	{
		base.Start();
		if(0 < bModel.Timer)
			StartCoroutine(RefreshTimer());
	}
	
	void OnCollisionEnter2D(Collision2D other)
	{
		Hit_Pocket(other.gameObject);
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		Hit_Pocket(other.gameObject);
	}
	
	IEnumerator CoolTask()
	{
		IsCoolTime = true;
		// IsCoolTime stays true for the whole wait, so Hit_Pocket ignores contacts until the reset
		// below is done.
		yield return new WaitForSeconds(bModel.CoolTime);

		//元に戻す
		foreach(var ball in bModel.BallObjects)
		{
			ball.transform.localPosition = ball_base_pos_Dict[ball];
			// Velocity is zeroed so a restored ball does not keep moving from its old motion.
			ball.rigidbody2D.velocity = Vector2.zero;
			ball.SetActive(true);
			if(ball_effect_Dict.ContainsKey(ball))
				ball_effect_Dict[ball].SetActive(false);
		}
		bModel.NineBallObject.transform.localPosition = nine_ball_base_pos;
		bModel.NineBallObject.rigidbody2D.velocity = Vector2.zero;
		bModel.NineBallObject.SetActive(true);
		IsCoolTime = false;
		//タイマー更新
		if(0 < bModel.Timer)
			StartCoroutine(RefreshTimer());
	}
	
	bool BallPocketInCheck()
	{
		// With IsNineBall false, every ball must be gone before the nine ball counts; with it
		// true, only the nine ball matters. Example: three balls with one still active return
		// false even if the nine ball is pocketed.
		if(bModel.IsNineBall == false)
		{
			foreach(var ball in bModel.BallObjects)
			{
				if(ball.activeSelf == true)
					return false;
			}
		}
		
		return (bModel.NineBallObject.activeSelf == false);
	}
	
	IEnumerator RefreshTimer()
	{
		yield return new WaitForSeconds(bModel.Timer);
		StartCoroutine(CoolTask());
	}
	
	//ポケット着弾時
	void Hit_Pocket(GameObject other)
	{
		if(IsCoolTime == true)
			return;
		// Objects tagged Ball return here; only other objects are shown an effect, hidden and
		// counted.
		if(other.tag == "Ball")
		 	return;

		if(bModel.EffectPrefab != null && ball_effect_Dict.ContainsKey(other))
		{
			var bEffect = ball_effect_Dict[other];
			bEffect.transform.position = other.transform.position;
			bEffect.SetActive(true);
		}

		other.SetActive(false);
		if(BallPocketInCheck() == true)
		{
			var ball = AbstractFactory<BallFactory>.GetInstance().GetBall(Constants.BallTypes.ClearBall);
			ball.transform.parent = bModel.ClearBallRootObject.transform;
			ball.transform.position = bModel.ClearBallRootObject.transform.position;
			ball.SetActive(true);

			// Stops the pending RefreshTimer, so the timed reset cannot start a second CoolTask
			// during this one.
			StopAllCoroutines();
			StartCoroutine(CoolTask());
		}
	}
}

public class BilliardModel : GimmickBaseModel
{
	public GameObject[] BallObjects;
	public GameObject NineBallObject;
	public bool IsNineBall = true;
	public float CoolTime;
	public GameObject ClearBallRootObject;
	public float Timer;
	
	protected override void Awake()
	{
		base.Awake ();
		DefaultEndurance = -1;
		var ctrl = gameObject.AddComponent<BilliardController>();
		ctrl.enabled = true; //import ctr
	}
	
	public override void CopyParams(GimmickBaseModel source)
	{
		base.CopyParams (source);
		// source must be a BilliardModel, or s is null and the first copy throws; the arrays and
		// objects are assigned by reference, so both models share them.
		BilliardModel s = (source as BilliardModel);
		//override
		IsNineBall = s.IsNineBall;
		BallObjects = s.BallObjects;
		NineBallObject = s.NineBallObject;
		CoolTime = s.CoolTime;
		ClearBallRootObject = s.ClearBallRootObject;
		Timer = s.Timer;
	}
}
