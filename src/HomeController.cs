/*
 * Sets up the home screen. On Awake it hands the title fade controller and the bonus-key
 * controller to the tab controller. On Start it registers a pool of 50 monster prefab instances
 * under key 1 before the base start runs. Each Show asks the tab controller to change tab, and the
 * show completes on the first update frame. A received gift is kept and passed on to the tabs.
 */
using UnityEngine;


/// <summary>
/// Homeコントローラー.
/// </summary>
public class HomeController : UIViewController {
	/// <summary>
	/// タブ.
	/// </summary>
	[SerializeField]
	private HomeTabController	tabController;
	/// <summary>
	/// タイトルのフェードコントローラー
	/// </summary>
	[SerializeField]
	private FadeController		titleFadeController;
	/// <summary>
	/// モンスタープレハブ.
	/// </summary>
	[SerializeField]
	private GameObject			monsterPrefab;
	/// <summary>
	/// ボーナスキー表示コントローラ.
	/// </summary>
	[SerializeField]
	private BonusKeyController	bonusKeyController;
	/// <summary>
	/// 受け取ったギフト.
	/// </summary>
	private ISceneGift	receivedGift;

	public void ReceiveGift(ISceneGift gift) {
		this.receivedGift = gift;

		// The `as` cast means a gift that is not a GameGift reaches the tab controller as null.
		this.tabController.SetGameGift(gift as GameGift);
	}

	protected override void Awake() {
		base.Awake();

		this.tabController.SetFadeController(this.titleFadeController);
		this.tabController.SetBonusKeyController(this.bonusKeyController);
	}

	protected override void Start() {
		// Pool key 1 holds 50 monster prefab instances and is registered before base.Start.
		AbstractManager<PoolManager>.GetInstance().AddPool(1, this.monsterPrefab, 50);
		
		base.Start();
	}

	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0) {
		base.Show (finishedEvent, hashTag);


		tabController.ChangeTab();

	}
	/// <summary>
	/// No transition runs here, so the show finishes on its first update.
	/// </summary>
	protected override void ShowUpdate(float deltaTime) {
		this.ShowFinish();
	}
	public void SetBootTabIndex(int tabIndex) {
		this.tabController.SetBootTabIndex(tabIndex);
	}
	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0) {
		base.Hide(finishedEvent, hashTag);
	}
	protected override void HideUpdate(float deltaTime) {
	}
}
