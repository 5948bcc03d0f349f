using UnityEngine;
using System;

/// <summary>
/// タイトル(ホーム)のメインタブ.
/// It registers itself with TitleManager as MainTabController. The monster info tab is shown over the
/// current tab, which is shown again when the info is closed (ShowPrevView).
/// </summary>
public class HomeTabController : UITabController
{
	/// <summary>
	/// タイトルのフェードコントローラー.
	/// </summary>
	private FadeController titleFadeController;

	/// <summary>
	/// ボーナスキー表示コントローラ.
	/// </summary>
	private BonusKeyController bonusKeyController;

	/// <summary>
	/// モンスター情報を開く前のタブ.
	/// </summary>
	private UITabViewController prevView;
	private int prevTabIndex;

	public FadeController TitleFadeController
	{
		get { return this.titleFadeController; }
	}

	public BonusKeyController BonusKey
	{
		get { return this.bonusKeyController; }
	}

	public override void Awake()
	{
		base.Awake();
		AbstractManager<TitleManager>.GetInstance().MainTabController = this;
	}

	public void SetFadeController(FadeController fadeController)
	{
		this.titleFadeController = fadeController;
	}

	public void SetBonusKeyController(BonusKeyController bonusKey)
	{
		this.bonusKeyController = bonusKey;
	}

	/// <summary>
	/// 次に表示するタブを設定する.
	/// </summary>
	public void SetBootTabIndex(int tabIndex)
	{
		this.BootTabIndex = tabIndex;
		this.mSelectedTabIndex = Mathf.Clamp(tabIndex, 0, this.TabPrefabs.Length - 1);
	}

	/// <summary>
	/// ゲームからのギフトを受け取る. After a cleared dungeon the result tab is the one shown next.
	/// </summary>
	public void SetGameGift(GameGift gift)
	{
		if (gift != null && gift.EscapeReason == GameGift.eEscapeReason.DungeonClear)
		{
			this.SetBootTabIndex(this.FindTabIndex<ResultViewController>());
		}
	}

	/// <summary>
	/// 所持モンスターの情報を表示する. prev is the tab the info is opened from.
	/// </summary>
	public void ShowMonsterInfo(UITabViewController prev, int inventoryId, int level, bool isBox)
	{
		this.OpenMonsterInfo(prev).SetMonsterFromInventory(inventoryId, level, isBox);
	}

	/// <summary>
	/// マスターのモンスターの情報を現在のタブの上に表示する.
	/// The eighth argument is taken as the callers pass it (all pass false) and changes nothing here.
	/// </summary>
	public void ShowMonsterInfo(MonsterModelMaster monster, int exp, int plus, int bp, int skillRank, int attributeLevel,
		bool visible, bool option, MonsterStatusCategoryController.eStatusType category)
	{
		MonsterInfoViewController info = this.OpenMonsterInfo(this.uiTabViewControllers[this.mSelectedTabIndex]);
		info.SetMonster(monster, exp, plus, bp, skillRank, attributeLevel);
		info.SetMonsterFromCollection(visible, category);
	}

	/// <summary>
	/// モンスター情報を開く前のタブに戻る.
	/// </summary>
	public void ShowPrevView()
	{
		this.mSelectedTabIndex = this.prevTabIndex;
		this.prevView.ReShow();
	}

	private MonsterInfoViewController OpenMonsterInfo(UITabViewController prev)
	{
		this.prevView = prev;
		this.prevTabIndex = this.mSelectedTabIndex;
		prev.gameObject.SetActive(false);

		this.mSelectedTabIndex = this.FindTabIndex<MonsterInfoViewController>();
		this.ChangeTab();
		return this.uiTabViewControllers[this.mSelectedTabIndex] as MonsterInfoViewController;
	}

	/// <summary>
	/// T のタブのインデックス.
	/// </summary>
	private int FindTabIndex<T>() where T : UITabViewController
	{
		return Array.FindIndex(this.TabPrefabs, prefab => prefab != null && prefab.GetComponent<T>() != null);
	}
}
