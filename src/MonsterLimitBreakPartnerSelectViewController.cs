/*
 * Lets the player pick up to five material monsters from an embedded monster box to limit-break a
 * base monster. It previews the added BP and the gold cost as the selection changes. The selection
 * list is the shared state: its order sets the numbers shown on the cells and the order of
 * material IDs sent to the server. The decide button opens a check dialog. Confirming posts the
 * request, and a successful response updates gold and inventory, loads the base monster's asset
 * and pushes the direction view. SetBaseMonster must run before Show, and
 * SetMonsterLimitBreakDirectionViewController before a request completes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// モンスター限界突破パートナーセレクトビューコントローラ.
/// </summary>
public class MonsterLimitBreakPartnerSelectViewController : UIConnectionViewController
{
	/// <summary>
	/// 限界突破に必要な素材数.
	/// </summary>
	private const int LimitBreakMaterialCount = 5;

	/// <summary>
	/// Scales gold by the base monster's BP: each material costs Gold + BP × Gold × 0.1, truncated.
	/// Example: Gold 1000 with base BP 2 gives 1000 + 200 = 1200.
	/// </summary>
	private const float BPFactor = 0.1f;

	[SerializeField] private UISubViewPrefab monsterBoxView;
	[SerializeField] private UISubViewPrefab limitBreakCheckView;
	[SerializeField] private GameObject colliderCover;
	[SerializeField] private MonsterFoodsController foodsController;
	[SerializeField] private tk2dTextMesh selectedCountText;
	[SerializeField] private tk2dTextMesh appendBPText;
	[SerializeField] private tk2dTextMesh goldText;
	[SerializeField] private tk2dButtonPhysics2D decideButton;
	[SerializeField] private MonsterLimitBreakController monsterLimitBreakController;

	/// <summary>
	/// Materials in the order they were picked. It is cleared by SetBaseMonster and again once a
	/// successful request reaches the direction view.
	/// </summary>
	private List<InventoryModel> selectMonsters = new List<InventoryModel>();
	private MonsterBoxViewController monsterBox;
	private MonsterLimitBreakDirectionViewController directionViewController;
	private MonsterLimitBreakCheckViewController checkViewController;
	private LimitBreakMaster limitBreakMaster;
	private InventoryModel baseMonster;
	/// <summary>
	/// Snapshot taken in Retry before the request, so the direction view can compare it with
	/// afterBaseMonster, which is read back in Success.
	/// </summary>
	private InventoryModel beforeBaseMonster;
	private InventoryModel afterBaseMonster;
	private List<int> materialFavoriteCounts;
	/// <summary>
	/// Set when the check dialog opens and cleared in its hide callbacks; WaitHideDialogView waits
	/// on it.
	/// </summary>
	private bool isShowingCheckView;

	protected override void Awake()
	{
		this.monsterBox = this.monsterBoxView.Instance.GetComponent<MonsterBoxViewController>();
		this.monsterBox.ButtonUpEvent = this.OnPressedMonster;
		this.monsterBox.SortFinishedEvent = this.OnFinishedSortMonsterBox;
		this.checkViewController = this.limitBreakCheckView.Instance.GetComponent<MonsterLimitBreakCheckViewController>();
		this.decideButton.viewCamera = this.monsterBox.RenderCamera;

		base.Awake();
	}

	private void OnEnable()
	{
		// Added in OnEnable and removed in OnDisable, so each enable cycle subscribes the handler
		// once.
		this.decideButton.ButtonPressedEvent += this.OnPressedDecideButton;
	}

	/// <summary>
	/// 廃棄時の処理.
	/// </summary>
	protected override void OnDisable()
	{
		base.OnDisable();
		this.decideButton.ButtonPressedEvent -= this.OnPressedDecideButton;
	}

	public void SetBaseMonster(InventoryModel _baseMonster)
	{
		// Changing the base clears the selection first, so the preview below starts at zero
		// appended BP.
		this.selectMonsters.Clear();
		this.baseMonster = _baseMonster;
		this.baseMonster.Rebuild();

		this.monsterLimitBreakController.SetMonster(this.baseMonster);
		this.monsterLimitBreakController.SetLimitBreakAfterMonsterBP(this.GetTotalAppendBP(this.baseMonster, this.selectMonsters));
	}

	public void SetMonsterLimitBreakDirectionViewController(MonsterLimitBreakDirectionViewController view)
	{
		this.directionViewController = view;
	}

	/// <summary>
	/// モンスターが押下された時の処理.
	/// </summary>
	/// <param name="tagID">Tag I.</param>
	/// <param name="monster">Monster.</param>
	private void OnPressedMonster(int tagID, MonsterCellController monster)
	{
		// Monsters the player manager rejects as materials are ignored without a sound.
		if (!AbstractManager<PlayerManager>.GetInstance().CanSelectLimitBreakMaterialMonster(monster.CellMonster.PrimaryID, this.baseMonster)) {
			return;
		}

		AbstractManager<SoundManager>.GetInstance().PlayDecide();

		// 選択されていたら選択状態を解除
		if (this.selectMonsters.Contains(monster.CellMonster)) {
			this.selectMonsters.Remove(monster.CellMonster);
			monster.DisableSelectIndex();
			this.RenumberedSelectedMonster();
		}
		// 選択されていなかったら選択に加える
		else if(this.selectMonsters.Count < LimitBreakMaterialCount) {
			this.selectMonsters.Add(monster.CellMonster);
			// The new pick's number is the list size after adding; for example, the third pick
			// shows 3.
			monster.EnableSelectIndex(this.selectMonsters.Count);
		}

		if (0 < this.selectMonsters.Count)
		{
			this.monsterLimitBreakController.EnableWillBP();
		}
		else {
			this.monsterLimitBreakController.DisableWillBP();
		}

		this.monsterLimitBreakController.SetLimitBreakAfterMonsterBP(this.GetTotalAppendBP(this.baseMonster, this.selectMonsters));
		this.foodsController.UpdateMonsterIcon(this.selectMonsters);

		this.UpdateTexts();
	}

	/// <summary>
	/// 決定ボタン押下イベントハンドラ.
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnPressedDecideButton(tk2dButtonPhysics2D button)
	{
		if (this.selectMonsters.Count == 0) {
			this.StartCoroutine(this.ShowErrorDialog(LocalizedTextManager.GetLocalizedText("TRAINING_NO_SELECT_MONSTER")));
			return;
		}

		AbstractManager<SoundManager>.GetInstance().PlayDecide();
		// Nothing happens unless at least four monsters would remain. Example: 8 owned with 5
		// picked leaves 3, so the method returns with no message.
		int monsterNum = AbstractManager<PlayerManager>.GetInstance().PlayerModel.Inventories.Count - this.selectMonsters.Count;

		if (monsterNum < 4)
		{
			return;
		}
		int consumedGold = this.GetTotalGold(this.baseMonster, this.selectMonsters);
		// The check dialog gets species MonsterIDs, while Retry sends inventory PrimaryIDs.
		int[] materialIDs = this.selectMonsters.Select(model => model.MonsterID).ToArray<int>();

		this.checkViewController.SetLimitBreakData(this.baseMonster, materialIDs, consumedGold);
		this.checkViewController.SetPressedPositiveButtonHandler(this.OnPressedCheckDialogPositiveButton);
		this.checkViewController.SetPressedNegativeButtonHandler(this.OnPressedCheckDialogNegativeButton);
		this.checkViewController.Show(null);
		this.isShowingCheckView = true;
	}

	/// <summary>
	/// テキストを更新します.
	/// </summary>
	private void UpdateTexts()
	{
		int consumedGold = this.GetTotalGold(this.baseMonster, this.selectMonsters);
		int appendBP = this.GetTotalAppendBP(this.baseMonster, this.selectMonsters);

		this.selectedCountText.text = string.Format("{0}/{1}", selectMonsters.Count, LimitBreakMaterialCount);
		this.appendBPText.text = appendBP.ToString();
		this.goldText.text = consumedGold.ToString();
	}

	private int GetTotalGold(InventoryModel baseMonster, List<InventoryModel> materials)
	{
		int totalGold = 0;
		List<LimitBreakMaster> limitBreakMasters = AbstractManager<PlayerManager>.GetInstance().GetLimitBreakMaster(baseMonster.MonsterID);
		foreach (var t in materials)
		{
			foreach (var lbm in limitBreakMasters)
			{
				if (lbm.MaterialMonsterMastersID == t.MonsterID) {
					// Each material uses only the first master row whose material ID matches its
					// MonsterID; a material with no matching row adds nothing.
					totalGold += (int)(lbm.Gold + baseMonster.BP * lbm.Gold * BPFactor);
					break;
				}
			}
		}
		return totalGold;
	}

	private int GetTotalAppendBP(InventoryModel baseMonster, List<InventoryModel> materials)
	{
		int totalAppendBP = 0;
		List<LimitBreakMaster> limitBreakMasters = AbstractManager<PlayerManager>.GetInstance().GetLimitBreakMaster(baseMonster.MonsterID);
		foreach (var t in materials) {
			foreach (var lbm in limitBreakMasters) {
				if (lbm.MaterialMonsterMastersID == t.MonsterID) {
					// Uses the same matching as GetTotalGold; an empty selection gives 0.
					totalAppendBP += lbm.AppendBP;
					break;
				}
			}
		}
		return totalAppendBP;
	}

	/// <summary>
	/// 通し番号を並べ替えます
	/// </summary>
	private void RenumberedSelectedMonster()
	{
		for (int n = 0; n < this.selectMonsters.Count; n++) {
			// A pick whose cell is not in the box's lookup still counts toward the numbering but
			// gets no number shown.
			if (this.monsterBox.CellDictByInventoryIDs.ContainsKey(this.selectMonsters[n].PrimaryID)) {
				MonsterCellController cell = this.monsterBox.CellDictByInventoryIDs[this.selectMonsters[n].PrimaryID];
				cell.EnableSelectIndex(n + 1);
			}
		}
	}

	/// <summary>
	/// Sort reassigns which monster each cell shows, so the focus state and the pick numbers are
	/// reapplied after every sort.
	/// </summary>
	private void OnFinishedSortMonsterBox()
	{
		this.UnfocusMonsterIcon();
		this.RenumberedSelectedMonster();
	}

	private void UnfocusMonsterIcon()
	{
		foreach (var cell in this.monsterBox.CellDictByInventoryIDs.Values)
		{
			if (AbstractManager<PlayerManager>.GetInstance().CanSelectLimitBreakMaterialMonster(cell.CellMonster.PrimaryID, this.baseMonster))
			{
				cell.UnfocusedDisabled();
			}
			else {
				cell.UnfocusedEnabled();
			}
		}
	}

	private void OnPressedCheckDialogPositiveButton()
	{
		// The cover stays on through the request; Cancel or the next Show turns it off.
		this.colliderCover.SetActive(true);
		this.checkViewController.Hide(() =>
		{
			this.isShowingCheckView = false;

			bool showMessage = false;
			foreach (var monster in this.selectMonsters) {
				// If any material has BP above zero, a warning is shown and the request is sent
				// only if the player confirms; declining just removes the cover.
				if (0 < monster.BP) {
					showMessage = true;
					break;
				}
			}

			if (showMessage) {
				DialogBuilder builder = new DialogBuilder();
				builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"),
				() => { this.Retry(); });
				builder.SetNegativeButton(LocalizedTextManager.GetLocalizedText("NEGATIVE_TEXT"), this.Cancel);
				builder.SetMessage(LocalizedTextManager.GetLocalizedText("LIMIT_BREAK_WARNING"));
				AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
			}
			else {
				this.Retry();
			}
		});
	}

	private void OnPressedCheckDialogNegativeButton()
	{
		this.checkViewController.Hide(() =>
		{
			this.isShowingCheckView = false;
		});
	}

	/// <summary>
	/// 限界突破のリクエストを送ります.
	/// </summary>
	protected override void Retry()
	{
		if (this.selectMonsters.Count == 0) {
			return;
		}

		// Copied so the pre-upgrade values survive Success replacing the inventory.
		this.beforeBaseMonster = this.baseMonster.CastClone();

		LimitBreakPost post = new LimitBreakPost();
		post.SetBaseMonsterID(this.baseMonster.PrimaryID);

		// The post always carries five slots, with unused ones set to 0. Example: two picks give
		// [id1, id2, 0, 0, 0].
		int[] materialIDs = new int[MonsterLimitBreakPartnerSelectViewController.LimitBreakMaterialCount];
		for (int n = 0; n < materialIDs.Length; n++) {
			if (n < this.selectMonsters.Count) {
				materialIDs[n] = this.selectMonsters[n].PrimaryID;
			}
			else {
				materialIDs[n] = 0;
			}
		}
		post.SetMaterialMonsterID(materialIDs[0], materialIDs[1], materialIDs[2], materialIDs[3], materialIDs[4]);
		post.OnReceivedResponseEvent = this.OnReceivedPostResult;

		this.WWWPost(post, post);
	}

	private IEnumerator ShowErrorDialog(string message)
	{
		DialogBuilder builder = new DialogBuilder();
		builder.SetMessage(message);
		builder.SetPositiveButton(AbstractManager<LocalizedTextManager>.GetInstance().GetText("OK_TEXT"), null);

		// The dialog is shown one frame after the coroutine starts.
		yield return null;

		AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
	}

	protected override void Cancel()
	{
		this.colliderCover.SetActive(false);
	}

	protected override void Success(WWWReceivedBaseModel received)
	{
		LimitBreakReceived receivedData = received as LimitBreakReceived;

		// Gold and the monster list come from the response and are saved before the upgraded base
		// monster is read back.
		AbstractManager<PlayerManager>.GetInstance().PlayerModel.Gold = receivedData.Gold;
		AbstractManager<PlayerManager>.GetInstance().PlayerModel.UpdateInventoryMonsterList(receivedData.MonsterList, true);
		AbstractManager<PlayerManager>.GetInstance().Save();

		this.afterBaseMonster = AbstractManager<PlayerManager>.GetInstance().GetInventoryMonster(this.baseMonster.PrimaryID);

		this.StartCoroutine(this.DirectionViewTask());
	}

	/// <summary>
	/// DirectionView表示タスク.
	/// </summary>
	/// <returns>The view task.</returns>
	private IEnumerator DirectionViewTask()
	{
		GameObject baseInstance = null;

		// Waits for the base monster's asset to load before building the direction view.
		yield return this.StartCoroutine(MonsterAssetFactory.LoadMonsterAssetTask(this.baseMonster.MonsterID, (GameObject obj) =>
		{
			baseInstance = obj;
		}, false));

		// Material IDs are taken before the selection is cleared, so the direction view still gets
		// them while this screen starts empty next time.
		int[] enableMaterialIDs = this.selectMonsters.Select(a => a.MonsterID).ToArray<int>();
		this.selectMonsters.Clear();

		directionViewController.SetMonstersData(baseInstance, enableMaterialIDs, this.afterBaseMonster, this.beforeBaseMonster);
		navigationController.Push(directionViewController, null, 0);
		yield return 0;
	}

	public override void Show(UIViewController.FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		// Ends the input block that a confirmed request starts.
		this.colliderCover.SetActive(false);

		// Reloads the base monster from player data so values changed by a completed limit break
		// are shown. If it is no longer in the inventory, the old instance and the selection stay.
		InventoryModel model = AbstractManager<PlayerManager>.GetInstance().GetInventoryMonster(this.baseMonster.PrimaryID);
		if (model != null)
		{
			this.SetBaseMonster(model);
		}

		if (0 < this.selectMonsters.Count)
		{
			this.monsterLimitBreakController.EnableWillBP();
		}
		else
		{
			this.monsterLimitBreakController.DisableWillBP();
		}

		this.monsterLimitBreakController.SetLimitBreakAfterMonsterBP(this.GetTotalAppendBP(this.baseMonster, this.selectMonsters));
		this.foodsController.UpdateMonsterIcon(this.selectMonsters);
		this.UpdateTexts();

		// The embedded box is shown before this view's base Show.
		this.monsterBox.Show(finishedEvent, hashTag);

		base.Show(finishedEvent, hashTag);
	}

	protected override void ShowUpdate(float deltaTime)
	{
		this.ShowFinish();
	}

	public override void Hide(UIViewController.FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		base.Hide(finishedEvent);

		// If the check dialog is open, it is hidden first, and the box hide waits in the coroutine
		// for its callback.
		if (this.checkViewController.gameObject.activeInHierarchy)
		{
			this.checkViewController.Hide(() =>
			{
				this.isShowingCheckView = false;
			});
		}
		else
		{
			// With no check view, the box is hidden here and again by the coroutine in the same
			// frame; the second hide's callback replaces this one, so HideFinish runs once.
			this.monsterBox.Hide(() =>
			{
				this.HideFinish();
			});
		}

		this.StartCoroutine(this.WaitHideDialogView(finishedEvent));
	}

	private IEnumerator WaitHideDialogView(UIViewController.FinishedHideDelegate finishedEvent)
	{
		// Polls each frame until a check-dialog hide callback clears the flag, then hides the box;
		// the box's callback finishes this view's hide.
		while (this.isShowingCheckView)
		{
			yield return null;
		}
		this.monsterBox.Hide(() =>
		{
			this.HideFinish();
		});
	}
}
