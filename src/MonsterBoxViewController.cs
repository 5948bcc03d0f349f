/*
 * Shows the player's monster inventory as a scrolling list of pooled cells, with a sort dialog and
 * team, favorite and leader markers. Show takes one cell per inventory entry from the pool, adds
 * the cells to the scroll view and then calls Sort. Sort keeps the cells in place but reassigns
 * which monster each one shows, and rebuilds the lookup from inventory ID to cell. The chosen sort
 * type is saved on the player model, so the next Show reuses it. Hide waits for the sort dialog to
 * close before the base hide runs, and HideUpdate returns every cell to the pool.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// モンスターボックスビューコントローラ.
/// </summary>
public class MonsterBoxViewController : UIViewController
{
	[SerializeField] private UIScrollViewController scrollView;
	[SerializeField] private tk2dButtonPhysics2D sortButton;
	[SerializeField] private Camera renderCamera;
	[SerializeField] private UISubViewPrefab sortViewPrefab;
	[SerializeField] private tk2dTextMesh boxCountText;
	/// <summary>
	/// Set only by SetMonsterHouse. When true, a tap opens the info screen like a long press
	/// instead of raising ButtonUpEvent, and the flag is passed on to ShowMonsterInfo.
	/// </summary>
	private bool isMonsterBox;
	/// <summary>
	/// Raised from OnUpMonster with the tapped cell, only outside monster-house mode and only while
	/// the list is not scrolling.
	/// </summary>
	public Action<int, MonsterCellController> ButtonUpEvent;
	/// <summary>
	/// Raised near the end of each Sort that does not return early. It runs after the cells hold
	/// their new monsters but before SetMonsterOptions reapplies the markers.
	/// </summary>
	public Action SortFinishedEvent;

	/// <summary>
	/// ソートボタンのスプライト名.
	/// </summary>
	private string[] sortButtonSpriteNames = new string[] {
		"h_sort_nyuushu", "h_sort_hp", "h_sort_attack", "h_sort_cost", "h_sort_okini",
		"h_sort_lv", "h_sort_rea", "h_sort_plus", "h_sort_type", "h_sort_id", "h_sort_attribute", "h_sort_evolution", "h_sort_cuppling", string.Empty
	};

	/// <summary>
	/// セルのリスト.
	/// </summary>
	private List<UIScrollCellController> cells;

	/// <summary>
	/// 個体ID毎のモンスターセルコントローラ.
	/// </summary>
	private Dictionary<int, MonsterCellController> cellDictByInventoryIDs;

	/// <summary>
	/// スクロールポジション.
	/// </summary>
	private Vector3 scrolledPosition;
	private MonsterSortViewController monsterSortController;
	/// <summary>
	/// True from the moment the sort dialog is opened until its hide callback runs;
	/// WaitHideSortView polls it.
	/// </summary>
	private bool isShowingSortView;
	private UITabViewController parentTabViewController;

	/// <summary>
	/// RenderCameraプロパティ.
	/// </summary>
	/// <value>The render camera.</value>
	public Camera RenderCamera
	{
		get
		{
			return this.renderCamera;
		}
	}

	/// <summary>
	/// CellsプロパティにはScrollCellsが入っています.
	/// </summary>
	/// <value>The cells.</value>
	public List<UIScrollCellController> Cells
	{
		get
		{
			return this.cells;
		}
	}

	public Dictionary<int, MonsterCellController> CellDictByInventoryIDs
	{
		get
		{
			return this.cellDictByInventoryIDs;
		}
	}

	/// <summary>
	/// The sort button handler is attached here once for the life of the component, not on each
	/// Show.
	/// </summary>
	protected override void Awake()
	{
		this.cells = new List<UIScrollCellController>();
		this.cellDictByInventoryIDs = new Dictionary<int, MonsterCellController>();
		this.sortButton.ButtonPressedEvent += this.OnPressedSortButton;
		this.monsterSortController = this.sortViewPrefab.Instance.GetComponent<MonsterSortViewController>();
	}

	protected override void Start()
	{
		base.Start();
		this.parentTabViewController = this.gameObject.GetComponentInParent<UITabViewController>();
	}

	public void SetMonsterHouse()
	{
		this.isMonsterBox = true;
	}

	/// <summary>
	/// Show the specified finishedEvent and hashTag.
	/// </summary>
	/// <param name="finishedEvent">Finished event.</param>
	/// <param name="hashTag">Hash tag.</param>
	public override void Show(UIViewController.FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		var player = AbstractManager<PlayerManager>.GetInstance().PlayerModel;
		var inventories = player.Inventories;

		string countFormText = LocalizedTextManager.GetLocalizedText("MONSTER_BOX_COUNT");
		this.boxCountText.text = string.Format(countFormText, inventories.Count, player.BoxLimit);

		// The saved sort type is read before the cells are built so each cell is set up with it,
		// and Sort below applies the same type.
		var sort = (eMonsterSortType)AbstractManager<PlayerManager>.GetInstance().PlayerModel.SortTypeIndex;

		base.Show(finishedEvent, hashTag);

		var pool = AbstractManager<PoolManager>.GetInstance();

		// 既にセルが存在していたら消去してセルを空にする
		foreach (var t in this.cells) {
			pool.ReturnPoolingObject(1, t.gameObject);
		}
		this.cells.Clear();

		// スクロールビューからもセルを消去する
		this.scrollView.RemoveAll();

		// モンスター個体数分のセルを生成する
		foreach (var t in inventories.Values) {
			// Cells are set up here in inventory order only; Sort later overwrites each cell's
			// monster, handlers and options in sorted order.
			GameObject cellObj = pool.GetPoolingObject(1);
			var monsterCell = cellObj.GetComponent<MonsterCellController>();
			monsterCell.SetRenderCamera(this.renderCamera);
			monsterCell.SetMonster(t, sort);
			monsterCell.OnLongPressedEvent = this.OnLongPressedMonster;
			monsterCell.OnButtonUpEvent = this.OnUpMonster;
			monsterCell.DisableOptions();

			this.cells.Add(monsterCell);
		}

		foreach (var t in this.cells) {
			this.scrollView.AddCell(t);
			t.gameObject.SetActive(true);
		}

		// Restores the position saved by HideUpdate; before the first hide it is the default zero
		// vector.
		this.scrollView.ScrollPosition = this.scrolledPosition;

		this.Sort(sort);
	}

	/// <summary>
	/// モンスターオプションを表示する.
	/// </summary>
	public void SetMonsterOptions()
	{
		// 編成中のユニットを表示
		var playerModel = AbstractManager<PlayerManager>.GetInstance().PlayerModel;

		// Each team gives an array of inventory IDs. Null arrays are skipped, and IDs with no cell
		// in the lookup are ignored.
		var ids = playerModel.TeamList.Select(a => a.PrimaryIds).ToArray<int[]>();
		foreach (var val in ids) {
			if (val == null) {
				continue;
			}

			foreach (int key in val)
			{
				if (this.cellDictByInventoryIDs.ContainsKey(key))
				{
					this.cellDictByInventoryIDs[key].EnableJoinedTeam();
				}
			}
		}

		// お気に入りのユニットを表示
		foreach (int key in playerModel.FavoriteMonsterPrimaryIds) {
			if (this.cellDictByInventoryIDs.ContainsKey(key)) {
				this.cellDictByInventoryIDs[key].EnableFavorite();
			}
		}

		// リーダーのユニットを表示
		int leaderKey = playerModel.AceMonsterPrimaryID;
		// The lookup is only filled by Sort, so before any Sort no markers are applied.
		if (this.cellDictByInventoryIDs.ContainsKey(leaderKey))
		{
			this.cellDictByInventoryIDs[leaderKey].EnableLeader();
		}
	}

	/// <summary>
	/// ShowUpdate.
	/// </summary>
	/// <param name="deltaTime">Delta time.</param>
	protected override void ShowUpdate(float deltaTime)
	{
		// Finishes on the first update, so showing has no animated phase.
		this.ShowFinish();
	}

	/// <summary>
	/// Hide the specified finishedEvent and hashTag.
	/// </summary>
	/// <param name="finishedEvent">Finished event.</param>
	/// <param name="hashTag">Hash tag.</param>
	public override void Hide(UIViewController.FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		// The sort dialog is asked to hide even when it is closed. In that case the flag is
		// already false, and the coroutine calls base.Hide at once, since StartCoroutine runs up
		// to the first yield immediately.
		this.monsterSortController.Hide(this.OnFinishedHideSortView);
		this.StartCoroutine(this.WaitHideSortView(finishedEvent));
	}

	private IEnumerator WaitHideSortView(UIViewController.FinishedHideDelegate finishedEvent)
	{
		while (this.isShowingSortView)
		{
			yield return null;
		}
		base.Hide(finishedEvent, hashTag);
	}

	/// <summary>
	/// Saves the scroll position for the next Show before the scroll view is emptied, then finishes
	/// at once.
	/// </summary>
	protected override void HideUpdate(float deltaTime)
	{
		var pool = AbstractManager<PoolManager>.GetInstance();
		foreach (var t in this.cells) {
			pool.ReturnPoolingObject(1, t.gameObject);
		}
		this.cells.Clear();

		this.scrolledPosition = this.scrollView.ScrollPosition;

		// ScrollViewを初期化する
		this.scrollView.RemoveAll();

		this.HideFinish();
	}

	/// <summary>
	/// プレイヤー編成画面のモンスター一覧が長押しされた時の処理.
	/// </summary>
	private void OnLongPressedMonster(int tagID, MonsterCellController monster)
	{
		// Presses are ignored while the list scrolls or when the touch is outside the scroll area,
		// so a drag does not open the info screen.
		if (this.scrollView.IsScrolling || !this.scrollView.IsContainScrollArea()) {
			return;
		}

		TitleManager titleManager = AbstractManager<TitleManager>.GetInstance();
		if (titleManager != null && titleManager.MainTabController != null)
		{
			titleManager.MainTabController.ShowMonsterInfo(this.parentTabViewController, monster.CellMonster.PrimaryID, monster.CellMonster.Instance.Level, this.isMonsterBox);
		}
	}

	/// <summary>
	/// モンスターボタンが押下された時のイベントハンドラ.
	/// </summary>
	/// <param name="tagID">Tag I.</param>
	/// <param name="monster">Monster controller</param>
	private void OnUpMonster(int tagID, MonsterCellController monster)
	{
		if (this.scrollView.IsScrolling || !this.scrollView.IsContainScrollArea())
		{
			return;
		}

		// In monster-house mode a tap acts as a long press; otherwise it is forwarded to the
		// owner, and it is dropped if there is no listener.
		if (this.isMonsterBox) {
			this.OnLongPressedMonster(tagID, monster);
		}
		else if (this.ButtonUpEvent != null) {
			this.ButtonUpEvent(tagID, monster);
		}
	}

	/// <summary>
	/// モンスターのソートを行う.
	/// </summary>
	/// <param name="sort">Sort.</param>
	public void Sort(eMonsterSortType sort)
	{
		// モンスターボックスを並べ替える
		var inventories = AbstractManager<PlayerManager>.GetInstance().PlayerModel.Inventories;
		// Sorting a copy leaves the player's dictionary untouched; the order of this list is the
		// order in which the cells receive monsters.
		var items = new List<InventoryModel>(inventories.Values);

		// Passing Count returns before the cells, the lookup, the saved index or the button sprite
		// change.
		if (sort == eMonsterSortType.Count) {
			return;
		}

		// A value with no case leaves the list in dictionary order, and the rest of the method
		// still runs.
		switch (sort) {
		case eMonsterSortType.HP:
			items.Sort(new MonsterModelOrderByHP());
			break;
		case eMonsterSortType.Attack:
			items.Sort(new MonsterModelOrderByAttack());
			break;
		case eMonsterSortType.Cost:
			items.Sort(new MonsterModelOrderByCost());
			break;
		case eMonsterSortType.GetIndex:
			items.Sort(new MonsterModelOrderByInventoryIndex());
			break;
		case eMonsterSortType.Level:
			items.Sort(new MonsterModelOrderByLevel());
			break;
		case eMonsterSortType.Rarity:
			items.Sort(new MonsterModelOrderByRarity());
			break;
		case eMonsterSortType.Favorite:
			items.Sort(new MonsterModelOrderByFavorite());
			break;
		case eMonsterSortType.Tribe:
			items.Sort(new MonsterModelOrderByTribe());
			break;
		case eMonsterSortType.Plus:
			items.Sort(new MonsterModelOrderByPlus());
			break;
		case eMonsterSortType.MonsterID:
			items.Sort(new MonsterModelOrderByMonsterID());
			break;
		case eMonsterSortType.Attribute:
			items.Sort(new MonsterModelOrderByAttribute());
			break;
		case eMonsterSortType.Evolution:
			items.Sort(new MonsterModelOrderByEvolution());
			break;
		case eMonsterSortType.Coupling:
			items.Sort(new MonsterModelOrderByCoupling());
			break;
		}

		// The lookup is rebuilt from scratch so each inventory ID maps to the cell that now shows
		// it; Add throws if two entries share a PrimaryID.
		this.cellDictByInventoryIDs.Clear();

		int cnt = 0;
		foreach (var t in items) {
			// Cells are reused by position: item n goes into cell n, which relies on Show having
			// created one cell per inventory entry. Example: with monsters sorted as B, A, C, cell
			// 0 now shows B and the lookup maps B's ID to cell 0.
			var monsterCell = this.cells[cnt] as MonsterCellController;
			monsterCell.SetMonster(t, sort);
			monsterCell.OnLongPressedEvent = this.OnLongPressedMonster;
			monsterCell.OnButtonUpEvent = this.OnUpMonster;
			monsterCell.DisableOptions();

			this.cellDictByInventoryIDs.Add(t.PrimaryID, monsterCell);
			cnt++;
		}

		// ボタンのスプライトを表示
		var sprite = this.sortButton.transform.GetChild(0).GetComponent<tk2dSprite>();
		// The sprite array is indexed by the enum's numeric value, so its entries must stay in the
		// same order as eMonsterSortType.
		sprite.SetSprite(this.sortButtonSpriteNames[(int)sort]);

		AbstractManager<PlayerManager>.GetInstance().PlayerModel.SortTypeIndex = (int)sort;
		AbstractManager<PlayerManager>.GetInstance().Save();

		// Listeners run before SetMonsterOptions, so they see cells whose options DisableOptions
		// has just cleared.
		if (this.SortFinishedEvent != null) {
			this.SortFinishedEvent();
		}

		this.SetMonsterOptions();
	}

	/// <summary>
	/// ソートボタンの押下イベントハンドラ.
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnPressedSortButton(tk2dButtonPhysics2D button)
	{
		this.monsterSortController.SetPressedButtonHandler(this.OnPressedSortDialogButton);
		this.monsterSortController.Show(this.OnFinishedShowSortView);
		// Raised after Show so that Hide waits for this dialog to close.
		this.isShowingSortView = true;
	}

	private void OnFinishedShowSortView()
	{
	}

	/// <summary>
	/// 確定押下イベント.
	/// </summary>
	/// <param name="sortType">Sort type.</param>
	private void OnPressedSortDialogButton(eMonsterSortType sortType)
	{
		// The new order is applied and saved before the dialog starts hiding.
		this.Sort(sortType);

		this.monsterSortController.Hide(this.OnFinishedHideSortView);
	}

	private void OnFinishedHideSortView()
	{
		// The only place the flag is cleared, which lets WaitHideSortView continue.
		this.isShowingSortView = false;
	}

	/// <summary>
	/// スクロールを有効にする
	/// </summary>
	public void EnableScroll()
	{
		this.scrollView.enabled = true;
	}

	/// <summary>
	/// スクロールを無効にする
	/// </summary>
	public void DisableScroll()
	{
		this.scrollView.enabled = false;
	}
}
