/*
 * Builds the pinball stage from the dungeon factory's layout, hands the player team to chuckers,
 * the attacker and gimmicks, and launches balls under a cooldown. CreateNormalMap has to run
 * before UpdateTurn, SetupChecker or the grave-stone methods, because it fills the gimmick,
 * chucker and grave-stone collections. Grave stones form a pool: all start inactive in graveList,
 * GetGraveStone takes a random one out, ReleaseGraveStone puts one back, and ResetGraveStones
 * refills the pool from the full array. Each shot ball sits in activeBallList until its own
 * callback removes it. Stop and Play toggle enabled, which ShootBall checks first.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PinballController : MonoBehaviour {
	public GameObject BallParent;
	public GameObject GimmickParent;
	public GameObject MinionParent;

	public Vector2 Force = Vector2.one;
	public float GravityScale = 5.0f;
	public float WaverPower;
	[SerializeField]
	public float CooldownTime = 0.3f;

	[SerializeField]
	private BGController bgController;
	List<BallController> activeBallList = new List<BallController>();
	public System.Action OnShootBallEvent;
	public System.Action OnBreakedBallEvent;

	private GimmickBaseController[] gimmickList;
	private ChuckerController[] chuckerList;
	private AttackerController attacker;
	private SpawnPoint[] spawnPoints;
  private SpawnPointsController spawnController;

	bool isCooldown = false;

	GimmickGraveStoneController[] graveStones;
	List<GimmickGraveStoneController> graveList;

	public AttackerController Attacker {
		get {
			return attacker;
		}
	}
  	public SpawnPointsController SpawnController {
		get {
			return spawnController;
		}
	}
	GameObject stageInstance;
	GameObject bonusStageInstance;

	// Use this for initialization
	void Start() {
		chuckerList = null;
		gimmickList = null;
		isCooldown = false;
	}

	public void CreateNormalMap(PlayerTeamController playerTeam, EnemyTeamController enemyTeam, FeverController fever) {
		stageInstance = AbstractFactory<DungeonFactory>.GetInstance().AreaLayoutData;
		SetupMapData(stageInstance);
		SetupChecker(playerTeam);
		attacker.SetPlayerTeam(playerTeam);
		fever.SetAttackerController(attacker);
		foreach (GimmickBaseController gimmick in gimmickList) {
			gimmick.SetTeam(playerTeam, enemyTeam);
		}
	}

	public void ReleaseStageInstance() {
		GameObject.Destroy(stageInstance);
	}

	void SetupMapData(GameObject stage) {
		//初期化
		chuckerList = null;
		gimmickList = null;

		stage.SetActive(true);
		stage.transform.parent = GimmickParent.transform;
		stage.transform.Reset();
		gimmickList = stage.GetComponentsInChildren<GimmickBaseController>();
		// The attacker is looked up across all of GimmickParent's children, not just the new
		// stage.
		attacker = GimmickParent.GetComponentInChildren<AttackerController>();
		chuckerList = stage.GetComponentsInChildren<ChuckerController>();
		spawnPoints = stage.GetComponentsInChildren<SpawnPoint>();
		// Building the spawn controller also renames the stage's spawn points.
		spawnController = new SpawnPointsController(spawnPoints);

		graveStones = stage.GetComponentsInChildren<GimmickGraveStoneController>();
		graveList = new List<GimmickGraveStoneController>();

		foreach (GimmickGraveStoneController stone in graveStones) {
			//非アクティブの状態で生成する
			stone.gameObject.SetActive(false);
			graveList.Add(stone);
		}
	}

	public void SetupChecker(PlayerTeamController playerTeam) {
		foreach (ChuckerController chucker in chuckerList) {
			//オブジェクトをアクティブ化、スクリプトを有効化する
			chucker.gameObject.SetActive(true);
			chucker.enabled = true;
			chucker.SetPlayerTeam(playerTeam);
		}
	}

	//墓石の管理
	public void ReleaseGraveStone(GimmickGraveStoneController c) {
		graveList.Add(c);
	}

	public GimmickGraveStoneController GetGraveStone() {
		//墓石が空だった場合nullを帰す
		if (graveList.Count == 0) {
			return null;
		}

		//墓石の配列(graveObject)からランダムで墓石を1つ取る
		int index = UnityEngine.Random.Range(0, graveList.Count);
		//取得対象の墓石参照を取る
		GimmickGraveStoneController stone = graveList[index];
		// Removal keeps the same stone from being handed out twice before it is released back.
		graveList.RemoveAt(index);

		return stone;
	}
	//墓石のリセット
	public void ResetGraveStones() {
		graveList.Clear();

		foreach (GimmickGraveStoneController stone in graveStones) {
			//非アクティブの状態で生成する
			stone.gameObject.SetActive(false);
			graveList.Add(stone);
		}
	}

	public void ChangeBGSprite(GameObject instance){
		bgController.SetBG(instance);
	}

	public void UpdateTurn(int turnCount) {
		foreach (GimmickBaseController gimmick in gimmickList) {
			gimmick.UpdateTurn(turnCount);
		}
	}

	#region ボールの発射
	public bool ShootBall(BallFactory.eBallTag ballType, float handlePower, float waitFactor = 1f, bool isEnforce = false, MonsterController actor = null, Action<Ability.eExecTiming> collideEvent = null) {

		if (!enabled) {
			return false;
		}

		//クールタイム確認
		if (!isEnforce) {
			// A normal shot is refused for as long as any cooldown is running.
			if (isCooldown) {
				return false;
			}
		} else {//強制発射の場合
			// A forced shot may cut into the cooldown once 0.4 seconds or less remain: 0.3 left
			// passes, 0.5 left is refused. After a cooldown ends the value stays at or below zero,
			// so forced shots pass then as well.
			if (restCooldownTime > 0.4f) {
				return false;
			}
		}

		GameObject instance = AbstractFactory<BallFactory>.GetInstance().GetBall((int)ballType);
		// New balls start on the default layer, and PinballFilter moves them to the Ball layer
		// when they enter its trigger.
		instance.layer = PinballFilter.DefaultLayer;
		BallController ballController = instance.GetComponent<BallController>();
		// The ball removes itself from the active list through this callback, and
		// GetRemainingBallCount relies on that.
		ballController.OnRemoveActiveList = (BallController b) => {
			activeBallList.Remove(b);
		};
		if (actor != null) {
			int ballPower = actor.StatusFactor.BallPower;
			ballController.SetBallPower(ballPower);
		} else {
			ballController.SetBallPower(1);
		}
		if (ballType == BallFactory.eBallTag.HelperBall) {
			HelperBallController ballController2 = ballController as HelperBallController;
			ballController2.SetCostPower(1);
		}
		ballController.OnCollideEvent = collideEvent;
		activeBallList.Add(ballController);

		instance.transform.parent = BallParent.transform;
		instance.transform.Reset();

		instance.SetActive(true);
		// The random waver is added to y only, after scaling: Force (1,1), handlePower 2 and waver
		// 0.3 give (2, 2.3).
		float waver = UnityEngine.Random.Range(0, WaverPower);
		Vector2 force = Force * handlePower;
		force.y += waver;
		instance.rigidbody2D.AddForce(force);
		instance.rigidbody2D.gravityScale = GravityScale;

		//発射音のSE
		AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE_PM_006e, false);

		if (OnShootBallEvent != null) {
			OnShootBallEvent();
		}
		//クールダウンタイムをスタート
		if (!isCooldown) {
			isCooldown = true;
			StartCoroutine(Cooldown(CooldownTime * waitFactor));
		} else {//クールダウンの途中だった場合
			//現在のクールタイムに残りを入れる
			restCooldownTime = CooldownTime * waitFactor;
		}

		return true;
	}

	float restCooldownTime;
	/// <summary>
	/// Counts down by frame time and clears isCooldown only once the remaining time, which
	/// ShootBall may raise again meanwhile, reaches zero.
	/// </summary>
	IEnumerator Cooldown(float cooldownTime) {
		restCooldownTime = cooldownTime;
		while (restCooldownTime > 0) {
			restCooldownTime -= Time.deltaTime;
			yield return 0;
		}
		isCooldown = false;
	}
	#endregion

	public int GetRemainingBallCount() {
		return activeBallList.Count;
	}

	#region フェーズ中に動作を抑制するメソッド
	public void Play() {
		enabled = true;
		// The chucker list is null until a map has been built.
		if (chuckerList != null) {
			foreach (ChuckerController checker in chuckerList) {
				checker.enabled = true;
			}
		}
	}
	/// <summary>
	/// Stop leaves the chuckers enabled; Play re-enables them anyway.
	/// </summary>
	public void Stop() {
		enabled = false;
	}
	#endregion
	/// <summary>
	/// Any Ball-tagged object that hits this object's collider is shut down.
	/// </summary>
	void OnCollisionEnter2D(Collision2D other) {
		if (other.gameObject.tag == "Ball") {
			BallController b = other.gameObject.GetComponent<BallController>();
			b.Shutdown();
		}
	}
}
