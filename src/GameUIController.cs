/*
 * Owns the in-game overlay views. Awake instantiates the enemy message, game over animation, event
 * message, shop, age check and bonus round, parents them and hides several of them. Other game
 * code then drives these views through show and hide calls, and through coroutines for event
 * dialogue and the start and clear effects, which wait on animation callbacks before finishing. It
 * also lends its tap prompt to the menu: while this component is enabled, the menu's field ability
 * view can show and hide the prompt through SetTapModeVisibility.
 */
using P31RestKit;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameUIController : MonoBehaviour
{
	public GameObject PlayerTeam = null;
	public GameObject EffectParent;
	public GameObject EnemyMessagePrefab;
	public GameObject EnemyMessageTarget = null;
	public GameObject GameOverPrefab = null;
	public GameObject PinballObject = null;
	public GameObject GameEventMessagePrefab = null;

	public Action<bool> OnFinishedPurcahse;
	public Action<GameDefines.eTier> OnSelectTierEvent;

	[SerializeField]
	private GameObject gameStartPrefab = null;

	[SerializeField]
	private GameObject gameClearPrefab = null;

	[SerializeField]
	private GameObject gameShopPrefab = null;

	[SerializeField]
	private GameObject ageCheckPrefab = null;

	[SerializeField]
	private TutorialController tutorialController = null;
	public TutorialController Tutorial
	{
		get 
		{
			return tutorialController;
		}
	}

	[SerializeField]
	private UISubViewPrefab bonusRoundPrefab;

	[SerializeField]
	public GameMenuController GameMenu;

	private MonsterMessageController enemyMessageController = null;
	private GameEventMessageController eventMessageController = null;
	private AnimationPlayer gameOverPlayer = null;
	private AnimatorStateChecker gameOverChecker = null;
	private PlayerTeamController playerTeamController = null;
	private GameObject gameClearInstance = null;
	private PurchaseShopController purchaseShopController = null;
	private PurchaseAgeCheckViewController ageCheckViewController = null;
	private BonusRoundController bonusRoundController = null;

	[SerializeField]
	private GameObject		tapModeParent;

	private void Awake()
	{
		GameObject enemyMessageInstance = Instantiate(EnemyMessagePrefab) as GameObject;
		enemyMessageInstance.AdoptedChild(gameObject);
		enemyMessageController = enemyMessageInstance.GetComponent<MonsterMessageController>();
		enemyMessageInstance.SetActive(false);

		GameObject gameOverInstance = Instantiate(GameOverPrefab) as GameObject;
		gameOverInstance.AdoptedChild(EffectParent);
		gameOverPlayer = gameOverInstance.GetComponent<AnimationPlayer>();
		gameOverChecker = gameOverInstance.ReliableGetComponent<AnimatorStateChecker>();
		gameOverInstance.SetActive(false);

		playerTeamController = PlayerTeam.GetComponent<PlayerTeamController>();

		GameObject eventMessageInstance = Instantiate(GameEventMessagePrefab) as GameObject;
		eventMessageInstance.AdoptedChild(gameObject);
		eventMessageController = eventMessageInstance.GetComponent<GameEventMessageController>();
		eventMessageInstance.SetActive(false);

		GameObject shopInstance = Instantiate(gameShopPrefab) as GameObject;
		purchaseShopController = shopInstance.GetComponent<PurchaseShopController>();
		shopInstance.AdoptedChild(gameObject);

		GameObject ageCheckInstance = Instantiate(ageCheckPrefab) as GameObject;
		ageCheckViewController = ageCheckInstance.GetComponent<PurchaseAgeCheckViewController>();
		ageCheckInstance.AdoptedChild(EffectParent);

		bonusRoundController = bonusRoundPrefab.Instance.GetComponent<BonusRoundController>();
		bonusRoundController.gameObject.SetActive(false);

		// The tap prompt starts hidden and is shown only while a tap is awaited.
		tapModeParent.SetActive(false);
	}

	private void OnEnable()
	{
		// The handler is wired on enable and cleared on disable, so the menu calls back here only
		// while this component is active.
		GameMenu.SetTapModeVisibleHandler = SetTapModeVisibility;
	}

	private void OnDisable()
	{
		GameMenu.SetTapModeVisibleHandler = null;
	}

	public void ShowGameOver(Action onFinishedEvent, Action onWaitEvent)
	{
		StartCoroutine(ShowGameOverTask(onFinishedEvent, onWaitEvent));
	}

	private IEnumerator ShowGameOverTask(Action onFinishedEvent, Action onWaitEvent)
	{
		// ちょっとウエイト入れる
		yield return new WaitForSeconds(1f);

		// onWaitEvent is called directly after the one second delay, so it must not be null.
		onWaitEvent();

		// The finish callback is attached before the player is activated and started, so the end
		// of this run reports to onFinishedEvent.
		gameOverChecker.OnFinishedEvent = onFinishedEvent;

		gameOverPlayer.gameObject.SetActive(true);
		gameOverPlayer.Play(0);
	}

	public void HideGameOver()
	{
		gameOverPlayer.gameObject.SetActive(false);
	}

	public void ShowBonusRound(int roundIndex)
	{
		bonusRoundController.gameObject.SetActive(true);
		bonusRoundController.SetRound(roundIndex);
	}

	public void OnChangeActivePlayer(string ballSkillName, string assistSkillName)
	{
	}

	public void ShowEnemyMessage(string text, GameObject source)
	{
		// The single enemy message is reused for every call: its trail is re-aimed from source to
		// the shared target, its text is replaced and the flight restarts.
		var trailer = enemyMessageController.GetComponent<DamageTrailer>();
		trailer.SourcePosition = source;
		trailer.TargetPosition = EnemyMessageTarget;
		enemyMessageController.SetMessage(text);
		enemyMessageController.gameObject.SetActive(true);
		trailer.StartSimulate();
	}

	public void HideEnmeyMessage()
	{
		// The message hides with no completion callback; the object stays for the next
		// ShowEnemyMessage.
		enemyMessageController.HideAnimation(null);
	}

	public IEnumerator GameEventTask(string[] msgs, GameObject source, int monsterID, int sheetID)
	{
		// The event panel flies from source to the enemy message target with empty text, and the
		// dialogue begins only after Show reports completion.
		var trailer = eventMessageController.GetComponent<DamageTrailer>();
		trailer.SourcePosition = source;
		trailer.TargetPosition = EnemyMessageTarget;
		eventMessageController.gameObject.SetActive(true);
		eventMessageController.SetMonsterID(monsterID, sheetID);
		eventMessageController.SetText(string.Empty);
		trailer.StartSimulate();

		var isWait = true;
		eventMessageController.Show(() => { isWait = false; });
		while (isWait)
		{
			yield return 0;
		}

		for (var i = 0; i < msgs.Length; i++)
		{
			// The caller's array is edited in place: each entry gets line breaks converted and its
			// voice tag removed.
			msgs[i] = msgs[i].Replace("<br>", "\n");

			// 文字列からタグを取り除く処理
			var soundID = MetaCommandHelper.GetMetaCommand(ref msgs[i], "voice", "tag", true, string.Empty);
			var seID = 0;
			// A tag that parses as an integer plays as a sound effect id; any other tag, or none,
			// plays nothing.
			if (int.TryParse(soundID, out seID))
			{
				AbstractManager<SoundManager>.GetInstance().PlaySE(seID);
			}

			// The loop runs up to Length inclusive, so the last step shows the whole line; for
			// example, "Hi" shows "", "H" and then "Hi". Each step waits about 0.03 s of scaled
			// time.
			for (var j = 0; j <= msgs[i].Length; j++)
			{
				var dispText = msgs[i].Substring(0, j);
				eventMessageController.SetText(dispText);

				// 一文字ずつ徐々に表示
				var waitTime = 0f;
				while (waitTime < 0.03f)
				{
					if (Input.GetMouseButtonDown(0))
					{
						// A tap reveals the whole line at once; setting j to Length makes the for
						// loop end after its increment.
						j = msgs[i].Length;
						eventMessageController.SetText(msgs[i]);
						break;
					}

					waitTime += Time.deltaTime;
					yield return 0;
				}
			}

			// The half-second pause moves past the frame of any tap that skipped the typing, so
			// that tap does not also count as the tap to continue.
			yield return new WaitForSeconds(0.5f);

			SetTapModeVisibility(true);
			while (true)
			{
				if (Input.GetMouseButtonDown(0)) break;
				yield return 0;
			}
			SetTapModeVisibility(false);
			// One more frame passes so the press that closed this line is not read again by the
			// next line's typing loop in the same frame.
			yield return 0;
		}
		// After the last line, the panel is simply deactivated, with no hide animation.
		eventMessageController.gameObject.SetActive(false);
	}

	//
	// ゲームスタート演出
	//
	public IEnumerator GameStartEffectTask()
	{
		AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE0955, false);

		GameObject instance = Instantiate(gameStartPrefab) as GameObject;
		instance.AdoptedChild(EffectParent);
		instance.SetActive(true);

		AnimatorStateChecker checker = instance.GetComponent<AnimatorStateChecker>();

		bool isWait = true;
		// The callback is attached right after activation, and the effect object is destroyed one
		// frame after it reports finishing.
		checker.OnFinishedEvent = () => isWait = false;
			
		// Animationが終わるまで待つ
		while (isWait)
		{
			yield return 0;
		}

		yield return 0;

		Destroy(instance);
	}

	//
	// ゲームクリア演出
	//
	public IEnumerator GameClearEffectTask()
	{
		// ゲームクリアアニメーション
		gameClearInstance = Instantiate(gameClearPrefab) as GameObject;
		gameClearInstance.AdoptedChild(EffectParent);
		gameClearInstance.SetActive(true);

		AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.JIN_PM_01, false);

		AnimatorStateChecker checker = gameClearInstance.GetComponent<AnimatorStateChecker>();

		bool isWait = true;
		// This works like the start effect, except the instance is kept in a field until it is
		// destroyed.
		checker.OnFinishedEvent = () => isWait = false;
		
		// Animationが終わるまで待つ
		while (isWait)
		{
			yield return 0;
		}

		yield return 0;

		Destroy(gameClearInstance);
	}

	public void ShowPurchaseShop()
	{
		// The shop's result goes through FinishedPurcahse, so the outside handler is read only
		// when a purchase finishes and may be null.
		purchaseShopController.OnPurchaseFinishedEvent = FinishedPurcahse;
		purchaseShopController.Show((UIViewController.FinishedShowDelegate)null, 0);
	}

	public void HidePurchaseShop()
	{
		purchaseShopController.Hide((UIViewController.FinishedHideDelegate)null, 0);
	}

	private void FinishedPurcahse(bool isSuccess)
	{
		if (OnFinishedPurcahse != null)
		{
			OnFinishedPurcahse(isSuccess);
		}
	}

	public void ShowAgeCheck()
	{
		// The tier handler is copied at each show, so a handler assigned to OnSelectTierEvent
		// afterwards is not used until the next call.
		ageCheckViewController.OnSelectTierEvent = OnSelectTierEvent;
		ageCheckViewController.Show((UIViewController.FinishedShowDelegate)null, 0);
	}

	public void HideAgeCheck(UIViewController.FinishedHideDelegate finishedEvent)
	{
		ageCheckViewController.Hide(finishedEvent, 0);
	}

	/// <summary>
	/// This is used by the event dialogue and, through the menu, by the field ability view.
	/// </summary>
	public void SetTapModeVisibility( bool visible )
	{
		tapModeParent.SetActive(visible);
	}
}
