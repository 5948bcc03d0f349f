/*
 * Provides the shared behaviour for gimmicks. Awake reads the sibling GimmickBaseModel, falls back
 * to this object for AnimationObject, and picks the clip names that contain "Show", "Dead" or
 * "Collide". Start sets endurance from the model; when a WaitScript or WaitGimmickScript is
 * present, it also pauses every controller on the object for scheduled periods. Ball contacts
 * arrive through OnCollisionEvent, which decrements endurance and calls the virtual
 * OnCollisionBall that subclasses override. A breakable gimmick remembers each ball ID until the
 * ball reports its release, so one ball damages it only once. On breaking, the gimmick plays its
 * hide clip if one exists; otherwise DestroyGimmick removes the object after one second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GimmickBaseController : MonoBehaviour
{

	/// <summary>
	/// 出現アニメーションがアタッチされたAnimationClipの命名則を提供する。
	/// 基本的にはImport時に同梱されているアニメーションの名前を「Show」にして
	/// Editor上でClipを登録する想定です。
	/// </summary>
	private const string ShowAnimationTag = "Show";
	/// <summary>
	/// 削除アニメーションがアタッチされたAnimationClipの命名則を提供する。
	/// 基本的にはImport時に同梱されているアニメーションの名前を「Dead」にして
	/// Editor上でClipを登録する想定です。
	/// </summary>
	private const string HideAnimationTag = "Dead";
	/// <summary>
	/// ギミックに衝突時するAnimationClipの命名則を提供する。
	/// 基本的にはImport時に同梱されているアニメーションの名前を「Collide」にして
	/// Editor上でClipを登録する想定です。
	/// </summary>
	private const string CollideAnimationTag = "Collide";

	/// <summary>
	/// 対象の tk2dBaseSpriteComponent が既に存在していた場合取得し、絶対参照を提供する。
	/// 該当しない場合は何も参照しない状態になる。
	/// </summary>
	protected tk2dBaseSprite tk2dSprite;
	/// <summary>
	/// 耐久力の具象を提供する。
	/// </summary>
	protected int endurance;
	/// <summary>
	/// GimmickにAttachしたパーティクルオブジェクトの絶対参照を提供する。
	/// </summary>
	protected GameObject particleObject;
	/// <summary>
	/// 耐久力が1以上有り、かつ、GimmickBaseModelに設定されたEndurance値が、
	/// 1以上の値が設定されていた場合GimmickEntityは破壊衝突判定が必要となる。
	/// </summary>
	/// <value><c>true</c> if is break object; otherwise, <c>false</c>.</value>
	private bool isBreakObject = false;

	/// <summary>
	/// 任意にアニメーション実行するための、ClipName（MecanimClip.name）KeyStringを提供します。
	/// </summary>
	protected Optional<string> showAnimationID;
	/// <summary>
	/// 任意にアニメーション実行するための、ClipName（MecanimClip.name）KeyStringを提供します。
	/// </summary>
	protected Optional<string> hideAnimationID;
	/// <summary>
	/// 任意にアニメーション実行するための、ClipName（MecanimClip.name）KeyStringを提供します。
	/// </summary>
	protected Optional<string> collideAnimationID;
	/// <summary>
	/// 対象にアタッチされている全てのMecanimClipsが返却される。
	/// </summary>
	protected string[] animationNames;

	/// <summary>
	/// Found with GetComponent in Awake, so subclasses cast it to their own model type.
	/// </summary>
	protected GimmickBaseModel gimmickModel;
	private WaitScript waitScript;
	/// <summary>
	/// Every controller on this object, this one included; the wait coroutines pause and resume all
	/// of them together.
	/// </summary>
	List<GimmickBaseController> gimmickBaseControllers;
	protected bool isPauseOn = false;
	/// <summary>
	/// Instance IDs of balls that already damaged this gimmick; filled only when isBreakObject is
	/// true.
	/// </summary>
	protected List<int> collideBallIDList = new List<int>();
	protected PlayerTeamController playerTeam;
	protected EnemyTeamController enemyTeam;
	protected WaitGimmickScript waitGimmickScript;
	protected WaitGimmickScript waitGimmick_TargetScript;

	/*****************************************
	 * Properties.
	 *****************************************/

	/// <summary>
	/// Endurance のプロパティ
	/// 残耐久力を提供します
	/// </summary>
	public int Endurance { get { return endurance; } }

	/*----------------------------------------
	 * Mono Functions.
	 *----------------------------------------*/
	protected virtual void Awake()
	{
		gimmickModel = gameObject.GetComponent<GimmickBaseModel>();
		showAnimationID = new Optional<string>();
		hideAnimationID = new Optional<string>();
		collideAnimationID = new Optional<string>();

		// アニメーション付与がされていない場合触らないようにでコーティング
		if (gimmickModel.AnimationObject == null)
		{
			// Written back into the model so that later reads of AnimationObject, here and in
			// subclasses, do not see null.
			gimmickModel.AnimationObject = gameObject;
		}

		if (gimmickModel.AnimationObject.animation != null)
		{
			animationNames = gimmickModel.AnimationObject.animation.GetAnimationNames();
			// Each name is tested against all three tags, so a later matching clip replaces an
			// earlier one, and a name containing two tags fills both IDs.
			for (int i = 0; i < animationNames.Length; i++)
			{
				if (animationNames[i].Contains(ShowAnimationTag))
				{
					showAnimationID.Value = animationNames[i];
					showAnimationID.Valid();
				}
				if (animationNames[i].Contains(HideAnimationTag))
				{
					hideAnimationID.Value = animationNames[i];
					hideAnimationID.Valid();
				}
				if (animationNames[i].Contains(CollideAnimationTag))
				{
					collideAnimationID.Value = animationNames[i];
					collideAnimationID.Valid();
				}
			}
		}

		// ギミックが処理待ち出来る場合セット
		waitScript = gameObject.GetComponent<WaitScript>();
		// ギミックがギミック待ち出来る場合セット
		waitGimmickScript = gameObject.GetComponent<WaitGimmickScript>();
		if (waitGimmickScript != null && waitGimmickScript.TargetObject != null)
		{
			waitGimmick_TargetScript = waitGimmickScript.TargetObject.GetComponent<WaitGimmickScript>();
		}
	}

	protected virtual void Start()
	{
		endurance = gimmickModel.DefaultEndurance;
		// A DefaultEndurance of 0 or below, such as the -1 some model subclasses set in Awake,
		// makes the gimmick unbreakable.
		isBreakObject = (0 < gimmickModel.DefaultEndurance) ? true : false;
		this.tk2dSprite = this.gameObject.GetComponent<tk2dBaseSprite>();
		if (this.tk2dSprite == null)
		{
			this.tk2dSprite = this.gameObject.GetComponentInChildren<tk2dBaseSprite>();
		}

		// wait処理
		if (waitScript != null)
		{
			GimmickBaseController[] gos = gameObject.GetComponents<GimmickBaseController>();
			gimmickBaseControllers = new List<GimmickBaseController>(gos);
			StartCoroutine(StartWaitTask());
		}

		// wait処理
		if (waitGimmickScript != null)
		{
			// If both wait scripts exist, this list is rebuilt with the same controllers and both
			// coroutines pause them.
			GimmickBaseController[] gos = gameObject.GetComponents<GimmickBaseController>();
			gimmickBaseControllers = new List<GimmickBaseController>(gos);
			StartCoroutine(StartWaitGimmickTask());
		}
	}

	/// <summary>
	/// MapManageControllerからのセットを使用しています。
	/// </summary>
	/// <param name="_playerTeam">Player team.</param>
	/// <param name="_enemyTeam">Enemy team.</param>
	public void SetTeam(PlayerTeamController _playerTeam, EnemyTeamController _enemyTeam)
	{
		playerTeam = _playerTeam;
		enemyTeam = _enemyTeam;
	}

	/*----------------------------------------
	 * Event Functions.
	 *----------------------------------------*/
	/// <summary>
	/// 衝突イベント時のハンドルメソッドです。
	/// 衝突したGameObject.Tag値がBallであった場合にOnCollisionBallイベントが発火し。
	/// GimmickBaseModel.IsDestoryBallがTrueの場合はBallController.Shutdownメソッドが実行される。
	/// </summary>
	/// <param name="other">Other.</param>
	public void OnCollisionEvent(GameObject other)
	{
		// Contacts with objects not tagged as balls are ignored.
		if (other.gameObject.tag == Constants.GameObjectTag.Ball)
		{
			BallController bc = other.gameObject.GetComponent<BallController>();

			// For unbreakable gimmicks IDs are never added, so every contact still decrements
			// endurance and reaches OnCollisionBall.
			if (!collideBallIDList.Contains(bc.InstanceId))
			{
				endurance--;
				if (isBreakObject)
				{
					collideBallIDList.Add(bc.InstanceId);
					// Assigning replaces any OnReleaseBall delegate the ball had; when the ball is
					// released its ID is dropped and it can damage the gimmick again.
					bc.OnReleaseBall = (ballID) =>
					{
						collideBallIDList.Remove(ballID);
					};
				}
				OnCollisionBall(bc);
			}
		}
	}

	protected virtual void OnCollisionBall(BallController ballController)
	{
		if (gimmickModel.IsDestoryBall)
		{
			ballController.Shutdown();
		}

		if (collideAnimationID.IsValid)
		{
			gimmickModel.AnimationObject.animation.Play(collideAnimationID.Value);
		}

		// With endurance 2, the second distinct ball brings it to 0 here; if a hide clip exists,
		// that clip is played and DestroyGimmick is not called from this method.
		if (isBreakObject && endurance <= 0)
		{
			if (hideAnimationID.IsValid)
			{
				gimmickModel.AnimationObject.animation.Play(hideAnimationID.Value);
			}
			else
			{
				DestroyGimmick();
			}
		}
	}

	public virtual void UpdateTurn(int turnCount)
	{
	}

	/// <summary>
	/// 該当Gimmickを削除するメソッドを提供します。
	/// 1.0秒遅れてGimmickを削除します。
	/// </summary>
	public virtual void DestroyGimmick()
	{
		StartCoroutine(DestroyTask());
	}

	IEnumerator DestroyTask()
	{
		yield return new WaitForSeconds(1.0f);

		Destroy(gameObject);
	}

	/// <summary>
	/// 耐久値を1つ減らす
	/// </summary>
	public void Damage()
	{
		// Only lowers the counter; no break check or animation runs here.
		endurance--;
	}

	protected void ShowParticle()
	{
		// Creates the particle only while particleObject is null; once HideParticle destroys it, a
		// later call can create a new one.
		if (gimmickModel.EffectPrefab != null && particleObject == null)
		{
			particleObject = Instantiate(gimmickModel.EffectPrefab) as GameObject;
			particleObject.transform.parent = this.gameObject.transform;
			particleObject.transform.Reset();
		}
	}

	protected void ShowParticleOnBall(GameObject ball)
	{
		if (gimmickModel.EffectPrefab != null && particleObject == null)
		{
			particleObject = Instantiate(gimmickModel.EffectPrefab) as GameObject;
			particleObject.transform.parent = ball.gameObject.transform;
			particleObject.transform.Reset();
			// Schedules its own destruction after the particle system's duration, after which
			// another call can create a fresh particle.
			Destroy(particleObject, particleObject.particleSystem.duration);
		}
	}

	protected void HideParticle()
	{
		if (particleObject != null)
		{
			Destroy(particleObject.particleSystem);
			Destroy(particleObject);
		}
	}

	protected virtual void PauseOn()
	{
		isPauseOn = true;
	}
	protected virtual void PauseOff()
	{
		isPauseOn = false;
	}

	/// <summary>
	/// Pauses every controller for StartWaitTime and resumes them; when WaitTime is positive, it
	/// waits DelayTime before the first WaitTask.
	/// </summary>
	IEnumerator StartWaitTask()
	{
		foreach (GimmickBaseController gc in gimmickBaseControllers)
		{
			gc.PauseOn();
		}
		yield return new WaitForSeconds(waitScript.StartWaitTime);
		foreach (GimmickBaseController gc in gimmickBaseControllers)
		{
			gc.PauseOff();
		}

		if (0 < waitScript.WaitTime)
		{
			yield return new WaitForSeconds(waitScript.DelayTime);
			StartCoroutine(WaitTask());
		}
	}
	/// <summary>
	/// Pauses for WaitTime and, when IsLoop is set, hands off to WaitDelayTask, which waits
	/// DelayTime and calls back here; WaitTime 2 and DelayTime 3 give a 5-second cycle of 2 seconds
	/// paused and 3 running.
	/// </summary>
	IEnumerator WaitTask()
	{
		foreach (GimmickBaseController gc in gimmickBaseControllers)
		{
			gc.PauseOn();
		}
		yield return new WaitForSeconds(waitScript.WaitTime);
		foreach (GimmickBaseController gc in gimmickBaseControllers)
		{
			gc.PauseOff();
		}

		if (waitScript.IsLoop)
		{
			StartCoroutine(WaitDelayTask());
		}
	}
	IEnumerator WaitDelayTask()
	{
		yield return new WaitForSeconds(waitScript.DelayTime);
		StartCoroutine(WaitTask());
	}
	/// <summary>
	/// When a target is set, polls once per frame until the target's WaitGimmickScript is started,
	/// then waits WaitTime before resuming; setting IsStart afterwards lets gimmicks that wait on
	/// this one proceed in turn.
	/// </summary>
	IEnumerator StartWaitGimmickTask()
	{
		foreach (GimmickBaseController gc in gimmickBaseControllers)
		{
			gc.PauseOn();
		}

		if (waitGimmickScript.TargetObject != null)
		{
			while (!waitGimmick_TargetScript.IsStart)
			{
				yield return 0;
			}
		}

		yield return new WaitForSeconds(waitGimmickScript.WaitTime);
		foreach (GimmickBaseController gc in gimmickBaseControllers)
		{
			gc.PauseOff();
		}
		waitGimmickScript.IsStart = true;
	}
}
