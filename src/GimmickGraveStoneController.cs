/*
 * Controls a tombstone that stands in for a card. SetTargetCard records the card and an endurance
 * value, shows that number on the stone, and keeps the collider off for 1.5 seconds while the show
 * clip plays. Each ball hit lowers the endurance by the ball's Power through HealEndurance, which
 * can also raise it. Reaching zero calls LostEndurance, which calls Recovery on the matching card
 * from playerTeam, plays the break effects, and calls DestroyGimmick two seconds later.
 * DestroyGimmick invokes OnReleaseEvent and deactivates the object instead of destroying it, so
 * the stone can be reused.
 */
using System;
using System.Collections;
using UnityEngine;

public class GimmickGraveStoneController : GimmickBaseController
{
	/// <summary>
	/// Starting value shown until SetTargetCard supplies the real endurance.
	/// </summary>
	private const int RecoveryEndurance = 12;
	private const float ShowAnimationTime = 1.5f;

	public Action<GimmickGraveStoneController> OnReleaseEvent;
	private MonsterCardController targetCard;
	private int targetUniqueIndex;
	private int graveStoneEndurance;
	private tk2dTextMesh enduranceText;
	private Collider2D mainCollider;
	private GimmickHelpController helpController;


	public MonsterCardController TargetCard { get { return targetCard; } }
	public int TargetUniqueIndex { get { return targetUniqueIndex; } }
	public int GraveStoneEndurance { get { return graveStoneEndurance; } }


	protected override void Awake()
	{
		base.Awake();

		graveStoneEndurance = RecoveryEndurance;
		GameObject go = new GameObject("Endurance");
		enduranceText = go.AddComponent<tk2dTextMesh>();
		enduranceText.font = AbstractManager<FontManager>.GetInstance().LittleFont;
		enduranceText.text = graveStoneEndurance.ToString();
		enduranceText.anchor = TextAnchor.MiddleCenter;
		go.AdoptedChild(this.gameObject);
		go.transform.SetZ(-1.1f);
		go.ChangeLayer(gameObject.layer);

		mainCollider = GetComponentInChildren<Collider2D>();
	}

	protected override void Start()
	{
		base.Start();

		GameObject go = AbstractFactory<EffectFactory>.GetInstance().GetGraveStoneHelp();
		helpController = go.GetComponent<GimmickHelpController>();
		go.AdoptedChild(this.gameObject);
		go.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, -1f);	// ギミックの上に乗せて表示したい為

		helpController.Hide();
	}

	/// <summary>
	/// 墓石ギミックに消すべきカードControllerを登録する
	/// </summary>
	/// <param name="c">C.</param>
	public void SetTargetCard(MonsterCardController c, int endurance)
	{
		AbstractManager<GameManager>.GetInstance().KPI.IsCreatedGraveStone = true;

		mainCollider.enabled = false;
		targetCard = c;
		targetUniqueIndex = c.UniqueIndex;
		graveStoneEndurance = endurance;

		if (showAnimationID.IsValid)
		{
			animation.Play(showAnimationID.Value);
		}

		enduranceText.text = graveStoneEndurance.ToString();

		StartCoroutine(WaitTask());
	}

	private IEnumerator WaitTask()
	{
		yield return new WaitForSeconds(ShowAnimationTime);
		mainCollider.enabled = true;
	}

	/// <summary>
	/// Overrides without calling the base, so the base endurance check, collide clip and
	/// DestroyGimmick call do not run; only graveStoneEndurance decides the outcome.
	/// </summary>
	protected override void OnCollisionBall(BallController ballController)
	{
		// ボールを破壊する必要がある場合は衝突時に削除する
		if (gimmickModel.IsDestoryBall)
		{
			ballController.Shutdown();
		}

		// ボールがギミックに当たった回数分 墓石の耐久値を減らす
		if (0 < graveStoneEndurance)
		{
			if(ballController.OnCollideEvent != null)
			{
				ballController.OnCollideEvent(Ability.eExecTiming.BallCollidedGraveStone);
			}
			// With endurance 12 and a ball of Power 5, hits leave 7, then 2, then -3, and the last
			// hit triggers LostEndurance.
			HealEndurance(-ballController.Power);
		}
	}

	public void LostEndurance()
	{
		enduranceText.text = string.Empty;

		// 敵カードの除去は気持ちよく見られるように先に実行する
		// 紐づいているカードを再表示させる
		MonsterCardController mcc = playerTeam.GetControllerFromActiveCards(targetUniqueIndex);
		mcc.Recovery();

		enduranceText.text = string.Empty;
		mainCollider.enabled = false;
		graveStoneEndurance = 0;

		AbstractManager<GameManager>.GetInstance().KPI.BreakedGraveStoneCount++;

		// SE再生
		AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE1241);

		if (hideAnimationID.IsValid)
		{
			animation.Play(hideAnimationID.Value);
		}

		StartCoroutine(DeadTask());
	}

	public void ShowHelp(int monsterId)
	{
		helpController.Show(monsterId);
	}

	private IEnumerator DeadTask()
	{
		yield return new WaitForSeconds(2.0f);
		DestroyGimmick();
	}

	/// <summary>
	/// 墓石自身を破棄するメソッドを提供する。
	/// 本メソッドの実行タイミングで墓石ギミックのプールシステムは
	/// 本オブジェクトを再利用可能状態にする。
	/// </summary>
	public override void DestroyGimmick()
	{
		// OnReleaseEvent is invoked without a null check, so it must be assigned before this runs.
		OnReleaseEvent(this);
		// デフォルトの墓石除去処理は行わず、プールシステムに返却する形を取る
		// OFFにしないとオブジェクトプールに配置できない
		gameObject.SetActive(false);
	}

	/// <summary>
	/// 墓石の耐久度を回復・減退させる
	/// </summary>
	/// <param name="heal"></param>
	public void HealEndurance(int heal)
	{
		// すでに墓石が撤去されている事を考慮し、
		// 耐久力が0以下だった場合は再計算を行わない
		if (graveStoneEndurance <= 0)
		{
			return;
		}

		graveStoneEndurance += heal;

		// 耐久値がマイナスになってたら墓石を削除する
		if (graveStoneEndurance <= 0)
		{
			LostEndurance();
		}
		else
		{
			enduranceText.text = graveStoneEndurance.ToString();

			// 耐久力が減った時
			if (heal < 0)
			{
				AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE_PM_013b);
				// The collide clip plays only if a show clip exists and is not still playing, so
				// damage during the appearance does not cut that clip short.
				if (collideAnimationID.IsValid && showAnimationID.IsValid && !animation.IsPlaying(showAnimationID.Value))
				{
					animation.Play(collideAnimationID.Value);
				}
			}
		}
	}
}
