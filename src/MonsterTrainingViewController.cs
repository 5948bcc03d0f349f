/*
 * Runs the material-selection screen for training a chosen base monster. Tapping cells in the
 * monster box adds or removes up to five materials, and each change recomputes the price, the
 * expected experience and the base panel's level preview. The training button checks the choice
 * and opens a confirmation view; confirming sends the request through the connection base class's
 * Retry, and Success stores the returned gold and inventory, then hands the result to the
 * direction view and pushes it. Hide waits for the confirmation view to close before hiding the
 * box and finishing.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MonsterTrainingViewController : UIConnectionViewController 
{
	/// <summary>
	/// Maximum number of materials per training, also shown as the denominator of the selection
	/// count text.
	/// </summary>
	private const int TrainingMonsterCount = 5;

	[SerializeField] private UISubViewPrefab monsterBoxView = null;
	[SerializeField] private MonsterFoodsController foodsController = null;
	[SerializeField] private tk2dButtonPhysics2D TrainingButton = null;
	[SerializeField] private MonsterTrainingController monsterTrainingBase = null;
	[SerializeField] private tk2dTextMesh priceText = null;
	[SerializeField] private tk2dTextMesh selectCountText = null;
	[SerializeField] private tk2dTextMesh expText = null;
	[SerializeField] private UISubViewPrefab monsterTrainingCheckView = null;
	[SerializeField] private GameObject colliderCover = null; //通信中にリストをスワイプされるとバグるので全体に被せる

	private MonsterBoxViewController monsterBoxViewController;

	private int baseMonsterPrimaryID;
	private InventoryModel selectedBaseMonster;
	private List<InventoryModel> selectMonsters;
	private int[] selectMonsterSkillLevels;
	private MonsterTrainingCheckViewController monsterTrainingCheckViewController;
	private MonsterTrainingDirectionViewController monsterTrainingDirection;
	private int totalPrice;
	private int totalGetExp;
	private bool isShowingCheckView;
	
	protected override void Awake ()
	{
		selectMonsters = new List<InventoryModel>();
		monsterBoxViewController = monsterBoxView.Instance.GetComponent<MonsterBoxViewController>();
		monsterBoxViewController.ButtonUpEvent = OnPressedMonster;
		monsterBoxViewController.SortFinishedEvent = OnFinishedSortMonsterBox;
		monsterTrainingCheckViewController = monsterTrainingCheckView.Instance.GetComponent<MonsterTrainingCheckViewController>();
		TrainingButton.ButtonPressedEvent += Training;
		// The button is given the box's render camera for its input.
		TrainingButton.viewCamera = monsterBoxViewController.RenderCamera;
		
		base.Awake ();
	}
	
	protected override void Start ()
	{
		base.Start ();
	}

	public void SetMonsterTrainingDirectionViewController(MonsterTrainingDirectionViewController training)
	{
		monsterTrainingDirection = training;
	}

	private void OnFinishedSortMonsterBox()
	{
		// Reapplies the unfocused state and selection numbers to the cells after each sort.
		UnfocusMonsterIcon();
		RenumberedSelectMonster ();
	}
	
	private void UnfocusMonsterIcon()
	{
		foreach(var monster in monsterBoxViewController.CellDictByInventoryIDs.Values)
		{
			var canSelect = AbstractManager<PlayerManager>.GetInstance().CanSelectTrainingMaterialMonster(monster.CellMonster.PrimaryID);
			// Cells that cannot be materials, and the base itself, are shown unfocused.
			if(!canSelect || (monster.CellMonster.PrimaryID == baseMonsterPrimaryID))
			{
				monster.UnfocusedEnabled();
			}
		}
	}

	private void OnPressedMonster( int tagID, MonsterCellController monster )
	{
		var targetMonster = monster.CellMonster;
		// Taps on the base or on monsters not allowed as material are ignored.
		if(monsterTrainingBase.BaseMonster.PrimaryID == targetMonster.PrimaryID)	return;
		if(!AbstractManager<PlayerManager>.GetInstance().CanSelectTrainingMaterialMonster(targetMonster.PrimaryID)) return;
		// A second tap removes the material and renumbers the rest so numbers stay 1..n in
		// selection order; with five already chosen, taps on new monsters return with no sound or
		// update.
		if(selectMonsters.Contains(targetMonster))
		{
			AbstractManager<SoundManager>.GetInstance().PlayCancel ();
			selectMonsters.Remove(targetMonster);
			monster.DisableSelectIndex();
			RenumberedSelectMonster();
		}
		else if(selectMonsters.Count < TrainingMonsterCount)
		{
			AbstractManager<SoundManager>.GetInstance().PlayDecide ();
			selectMonsters.Add(targetMonster);
			// The new material's number equals the new count, so the third pick shows 3.
			monster.EnableSelectIndex(selectMonsters.Count);
		}
		else
		{
			return;
		}
		//予想経験値の表示
		if(selectMonsters.Count > 0)
		{
			monsterTrainingBase.EnableWillLevel();
		}
		else
		{
			monsterTrainingBase.DisableWillLevel();
		}
		foodsController.UpdateMonsterIcon(selectMonsters);
		SetTrainingPrice(selectMonsters.Count);
		// Uses totalGetExp as just recomputed by SetTrainingPrice, so SetTrainingPrice must run
		// first.
		monsterTrainingBase.SetTrainingAfterMonsterLevel(totalGetExp);
	}

	private void RenumberedSelectMonster()
	{
		for(int i = 0; i < selectMonsters.Count; i++)
		{
			// Materials whose cell is not in the dictionary keep their place in the list but get
			// no number.
			if(monsterBoxViewController.CellDictByInventoryIDs.ContainsKey(selectMonsters[i].PrimaryID))
			{
				var cell = monsterBoxViewController.CellDictByInventoryIDs[selectMonsters[i].PrimaryID];
				cell.EnableSelectIndex(i + 1);
			}
		}
	}

	public void SetBaseMonsterPrimaryID(int primaryID)
	{
		baseMonsterPrimaryID = primaryID;
		// Changing the base drops any previous selection; otherwise the selection survives a hide
		// and show.
		selectMonsters.Clear();
	}

	void SetBaseMonster(InventoryModel monster)
	{
		selectedBaseMonster = monster;
		monsterTrainingBase.SetMonster(monster);
		monsterTrainingBase.SetTrainingAfterMonsterLevel(0);
	}
	
	void SetTrainingPrice(int selectCount)
	{
		var localizedTextManager = AbstractManager<LocalizedTextManager>.GetInstance();
		selectCountText.text = string.Format(localizedTextManager.GetText("TRAINING_SELECT_COUNT"), selectCount, TrainingMonsterCount);
	
		//料金計算
		if(selectCount > 0)
		{
			// The price needs a selected base and at least one material; with none it is 0.
			totalPrice = GameDefines.CalcTrainingPrice (selectedBaseMonster, selectMonsters.ToArray ());
		}
		else
		{
			totalPrice = 0;
		}
		priceText.text = GameDefines.GetGoldString(totalPrice);
	
		//予想経験値の表示
		totalGetExp = 0;
		foreach(var targetMonster in selectMonsters)
		{
			var monsterMaster = PlayerManager.GetMonsterMaster (targetMonster.MonsterID);
			// Expected exp is each material's master TrainingExp times its level, summed: for
			// example 10 × level 5 plus 20 × level 3 gives 110.
			totalGetExp += monsterMaster.PlayeredModel.TrainingExp * targetMonster.Instance.Level;
		}
		expText.text = string.Format(localizedTextManager.GetText("TRAINING_WILL_GET_EXP"), totalGetExp);
	}
	
	private void Training(tk2dButtonPhysics2D button)
	{
		if(selectMonsters.Count == 0)
		{
			ShowErrorDialog(LocalizedTextManager.GetLocalizedText("TRAINING_NO_SELECT_MONSTER"));
			return;
		}
		if(!AbstractManager<PlayerManager>.GetInstance().CanSelectTrainingBaseMonster(selectedBaseMonster.PrimaryID))
		{
			ShowErrorDialog(LocalizedTextManager.GetLocalizedText("TRAINING_CAN_NOT_BASE_SELECTED"));
			return;
		}
		AbstractManager<SoundManager>.GetInstance().PlayDecide();
		//現在の所持数-スキル進化で使用する数。
		var survialInventoryCount = AbstractManager<PlayerManager>.GetInstance().PlayerModel.Inventories.Count - selectMonsters.Count;
		// With fewer than four inventory monsters left after the materials are used, nothing more
		// happens.
		if(survialInventoryCount < 4)
		{
			return;
		}
		var materials = selectMonsters.ToArray();
		monsterTrainingCheckViewController.SetTrainingData(selectedBaseMonster, materials, totalPrice, totalGetExp);
		monsterTrainingCheckViewController.SetPressedPositiveButtonHandler(OnPressedCheckDialogPositiveButton);
		monsterTrainingCheckViewController.SetPressedNegativeButtonHandler(OnPressedCheckDialogNegativeButton);
		monsterTrainingCheckViewController.Show(null);
		// Stays true until a hide of the check view reports back through OnFinishedHideCheckView;
		// WaitHideDialogView waits on it.
		isShowingCheckView = true;
	}

	private void ShowErrorDialog(string text)
	{
		// Scrolling is off while the error dialog is open and turned back on from its OK button.
		monsterBoxViewController.DisableScroll ();
		var builder = new DialogBuilder ();
		builder.SetMessage (text);
		builder.SetPositiveButton (LocalizedTextManager.GetLocalizedText ("OK_TEXT"), () => {
			monsterBoxViewController.EnableScroll ();
		});
		AbstractManager<DialogManager>.GetInstance ().ShowDialog (builder, false);
	}
	
	private void OnPressedCheckDialogPositiveButton()
	{
		// The cover is shown before the request and hidden again in Cancel.
		colliderCover.SetActive (true);
		monsterTrainingCheckViewController.Hide (PushTrainingDirectionView);
	}

	private void PushTrainingDirectionView()
	{
		// The check view is already hidden here, so the flag is cleared before the request starts.
		OnFinishedHideCheckView ();
		Retry ();
	}
	
	private void OnPressedCheckDialogNegativeButton()
	{
		monsterTrainingCheckViewController.Hide (OnFinishedHideCheckView);
	}
	
	private void TrainingCancel()
	{
	}

	protected override void Retry()
	{
		var postModel = new MonsterTrainingPost();
		postModel.SetBaseMonster(monsterTrainingBase.BaseMonster);
		// Material IDs and their skill ranks are stored in the same order, so the direction view
		// can index skill ranks by material position.
		int[] posts = new int[selectMonsters.Count];
		selectMonsterSkillLevels = new int[selectMonsters.Count];
		for (int i = 0; i < selectMonsters.Count; i++) {
			posts[i] = selectMonsters[i].PrimaryID;
			selectMonsterSkillLevels[i] = selectMonsters[i].SkillRank;
		}
		postModel.SetMaterialMonsterIDs(posts);
		postModel.OnReceivedResponseEvent = OnReceivedPostResult;
		WWWPost (postModel, postModel);
	}

	protected override void Cancel()
	{
		colliderCover.SetActive (false);
	}

	protected override void Success (WWWReceivedBaseModel received)
	{
		// The selection is emptied once the request has completed, and the base is looked up again
		// by primary ID after the inventory update so the direction view gets the refreshed model.
		selectMonsters.Clear();
		var dataReceived = received as MonsterTrainingReceived;
		AbstractManager<PlayerManager>.GetInstance().PlayerModel.Gold = dataReceived.Gold;
		var playerManager = AbstractManager<PlayerManager>.GetInstance ();
		playerManager.PlayerModel.UpdateInventoryMonsterList(dataReceived.MonsterList, true);
		playerManager.Save();
		var inventoryModel = playerManager.PlayerModel.Inventories[monsterTrainingBase.BaseMonster.PrimaryID];
		monsterTrainingDirection.StartTrainingDirection(inventoryModel, dataReceived, selectMonsterSkillLevels);
		navigationController.Push(monsterTrainingDirection);
		AbstractManager<AdManager>.GetInstance().Ltv(18);
	}

	private void OnFinishedTraining()
	{
	}

	public override void Show (FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		Clear ();
		colliderCover.SetActive (false);
		// If no inventory monster has the stored ID, the previous base stays in place.
		var monster = AbstractManager<PlayerManager>.GetInstance().GetInventoryMonster(baseMonsterPrimaryID);
		if( monster != null)
		{
			SetBaseMonster(monster);
		}
		//リストに値があったら、追加する
		var cancelMonsters = selectMonsters.Select( n => n ).ToList();
		foodsController.UpdateMonsterIcon(cancelMonsters);
		if(cancelMonsters.Count > 0)
		{
			monsterTrainingBase.EnableWillLevel();
		}
		else
		{
			monsterTrainingBase.DisableWillLevel();
		}
		//リストに値があったら、選択数を更新
		foodsController.UpdateMonsterIcon(selectMonsters);
		SetTrainingPrice(selectMonsters.Count);
		monsterTrainingBase.SetTrainingAfterMonsterLevel( totalGetExp );
		base.Show (finishedEvent, hashTag);
		monsterBoxViewController.Show (finishedEvent, hashTag);
	}

	private void Clear()
	{
		monsterTrainingBase.DisableWillLevel ();
		SetTrainingPrice (0);
		totalPrice = 0;
		totalGetExp = 0;
	}

	protected override void ShowUpdate (float deltaTime)
	{
		ShowFinish ();
	}

	public override void Hide (FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		// The check view is hidden in case it is open; its callback clears isShowingCheckView,
		// which the coroutine waits on.
		monsterTrainingCheckViewController.Hide (OnFinishedHideCheckView);
		StartCoroutine (WaitHideDialogView (finishedEvent));
	}

	private IEnumerator WaitHideDialogView(FinishedHideDelegate finishedEvent)
	{
		while (isShowingCheckView)
		{
			yield return null;
		}
		monsterBoxViewController.Hide (() =>
		{
			HideFinish ();
		});
		base.Hide (finishedEvent, hashTag);
	}

	private void OnFinishedHideCheckView()
	{
		isShowingCheckView = false;
	}
}
