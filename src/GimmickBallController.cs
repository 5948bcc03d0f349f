/*
 * Counts ball hits on a pocket gimmick and spawns a clear ball under ClearBallRootObject once
 * every life marker is lit. Each hit outside the cool-down lights the next marker and replays that
 * ball's effect. Awake records each ball's starting local position and builds one hidden effect
 * per ball. RefreshTimer and CoolTask start each other in turn: the refresh wait starts a
 * cool-down, and the cool-down resets the markers (and the balls when IsBallReset is set) and then
 * restarts the refresh wait. Spawning a clear ball cancels pending coroutines and starts a fresh
 * cool-down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GimmickBallController : GimmickBaseController
{
	private GimmickBallModel bModel;
	private AnimationPlayer animationPlayer;
	Dictionary<GameObject, Vector3> ball_base_pos_Dict;
	Dictionary<GameObject, GameObject> ball_effect_Dict;
	/// <summary>
	/// True while CoolTask is waiting; Hit_Pocket ignores every contact during that time.
	/// </summary>
	private bool IsCoolTime;
	/// <summary>
	/// Number of unlit life markers; Hit_Pocket lights marker Length - life, so with 3 markers
	/// successive hits light indices 0, 1 and 2 in order.
	/// </summary>
	private int life;

	protected override void Awake()
	{
		base.Awake();
		bModel = gimmickModel as GimmickBallModel;
		animationPlayer = gameObject.ReliableGetComponent<AnimationPlayer>();
		ball_base_pos_Dict = new Dictionary<GameObject, Vector3>();
		ball_effect_Dict = new Dictionary<GameObject, GameObject>();

		// Each ball gets its own hidden effect instance; Hit_Pocket shows one only for objects
		// listed in BallObjects.
		foreach (GameObject o in bModel.BallObjects)
		{
			// ボールの元位置を登録
			ball_base_pos_Dict.Add(o, o.transform.localPosition);

			// ポケットに入った時のエフェクト情報を作る
			if (gimmickModel.EffectPrefab == null)
				continue;
			GameObject go = Instantiate(gimmickModel.EffectPrefab) as GameObject;
			go.transform.parent = o.gameObject.transform;
			go.SetActive(false);
			ball_effect_Dict.Add(o, go);
		}

		foreach (GameObject o in bModel.LifeObject)
		{
			o.SetActive(false);
		}

		life = bModel.LifeObject.Length;
	}

	protected override void Start()
	{
		base.Start();

		// リフレッシュタイマー
		if (0 < bModel.RefreshTimer)
		{
			StartCoroutine(RefreshTimer());
		}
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
		yield return new WaitForSeconds(bModel.CoolTime);

		if (bModel.IsBallReset)
		{
			foreach (GameObject o in bModel.BallObjects)
			{
				// Puts each ball back at the local position captured in Awake and zeroes its
				// velocity before reactivating it.
				o.transform.localPosition = ball_base_pos_Dict[o];
				o.rigidbody2D.velocity = Vector2.zero;
				o.SetActive(true);
			}
		}

		foreach (GameObject o in bModel.LifeObject)
		{
			o.SetActive(false);
		}
		life = bModel.LifeObject.Length;

		IsCoolTime = false;
		if (0 < bModel.RefreshTimer)
		{
			StartCoroutine(RefreshTimer());
		}
	}

	IEnumerator RefreshTimer()
	{
		yield return new WaitForSeconds(bModel.RefreshTimer);

		if (0 < bModel.CoolTime)
		{
			StartCoroutine(CoolTask());
		}
	}

	void Hit_Pocket(GameObject other)
	{
		if (IsCoolTime)
		{
			return;
		}

		// ライフ消費
		bModel.LifeObject[bModel.LifeObject.Length - life].SetActive(true);
		// With 3 markers life goes 3, 2, 1, 0, and the hit that reaches 0 triggers the spawn
		// below.
		life--;

		if (gimmickModel.EffectPrefab != null && ball_effect_Dict.ContainsKey(other))
		{
			// ボールの位置にエフェクトを表示
			GameObject ef = ball_effect_Dict[other];
			ef.transform.position = other.transform.position;
			// Deactivating before activating restarts the effect even if it is still showing from
			// a previous hit.
			ef.SetActive(false);
			ef.SetActive(true);
		}

		// ライフが尽きたらボール生成
		if (life <= 0)
		{
			// The counter refills at once, so hits after the spawn start a new count even when
			// CoolTime is zero and no cool-down runs.
			life = bModel.LifeObject.Length;

			// 玉の生成
			GameObject Ball = AbstractFactory<BallFactory>.GetInstance().GetBall(Constants.BallTypes.ClearBall);
			Ball.transform.parent = bModel.ClearBallRootObject.transform;
			Ball.transform.position = bModel.ClearBallRootObject.transform.position;
			Ball.SetActive(true);

			// Cancels every coroutine on this component, including a pending RefreshTimer or
			// CoolTask, so the cool-down started below is the only one running; with CoolTime zero
			// the refresh cycle does not resume.
			StopAllCoroutines();
			if (0 < bModel.CoolTime)
			{
				StartCoroutine(CoolTask());
			}
		}
	}
}
