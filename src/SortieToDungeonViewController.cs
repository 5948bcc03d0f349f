/*
 * Drives the screen shown before entering a dungeon. It displays the area and dungeon names, five
 * team cells in a page view, an optional helper icon, and two tabs of pooled description cells for
 * area attributes and entry limits. SetDungeonData loads both lists for the area and fills the
 * pooled cells. Show then picks the default tab, refills the page view, and waits for stateChecker
 * before enabling every page and calling ShowFinish. limitChecker and helperTemporary feed both
 * the per-team limit markers and the final check in the sortie handler, which can block
 * OnSortieEvent with a dialog.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

public class SortieToDungeonViewController : UIViewController 
{
	[SerializeField] tk2dTextMesh areaName;
	[SerializeField] tk2dTextMesh dungeonName; 
	// 冒険ボタン
	[SerializeField] tk2dButtonPhysics2D sortieButton;
	[SerializeField] tk2dToggleButton limitTab ;
	[SerializeField] tk2dToggleButton attributeTab ;
	[SerializeField] UIPageViewController pageView ;
	[SerializeField] GameObject monsterTeamCellPrefab; ///チームのセルProfab
	[SerializeField] GameObject helperParent; ///ヘルパーアイコンのparent
	[SerializeField] UISubViewPrefab helperIconPrefab; ///ヘルパーのアイコンProfab
	[SerializeField] GameObject limitCellPrefab;	//制限説明セルのプレハブ
	[SerializeField] GameObject attributeCellPrefab;	//大迷宮属性解説プレハブ
	[SerializeField] GameObject limitCellRoot;
	[SerializeField] GameObject attributeCellRoot;
	[SerializeField] GameObject descriptionFrame;
	//ダンジョンのエリアデータ
	private eDungeonTypeMaster activeDungeonType = eDungeonTypeMaster.Normal;
		/// <summary>
		/// Holds the area ID taken from areaData.ID in SetDungeonData. It stays 0 until that call,
		/// and ShowParent tests for that.
		/// </summary>
		private int activeDungeonMastersId = 0;

	//制限チェッカー
	private AreaLimitChecker limitChecker;

	//助っ人アイコン
	MonsterIconAndOptionsController helperIcon;
	//メンバーのモンスターアイコン
	private List<SortieTeamCellController> cellList = new List<SortieTeamCellController>();

	//ダンジョン突入コールバック
	public Action OnSortieEvent; 
	//ローディングチェック用
	public Func<bool> IsLoading;	

	/// <summary>
	/// Set from the component on this object. Show, Hide and ShowParent set
	/// stateChecker.OnFinishedEvent, and OnDisable clears it.
	/// </summary>
	private AnimatorPlayer animatorPlayer;
	private AnimatorStateChecker stateChecker;
	// ダンジョンの制限条件
	private bool isLimit = false;
	//仮保存したヘルパー
	private FriendMaster helperTemporary = null;
	//制限説明リスト
	private List<UIScrollCellController> limitCellList = new List<UIScrollCellController>() ;
	/// <summary>
	/// Limit rows of the current area. ShowDefaultTab hides the limit tab when this is null or
	/// empty.
	/// </summary>
	private List<DungeonLimitMaster> limitList;
	//属性説明のリスト
	private List<UIScrollCellController> attributeCellList = new List<UIScrollCellController>();
	/// <summary>
	/// Attribute abilities of the current area. ShowDefaultTab hides the attribute tab when this is
	/// null or empty.
	/// </summary>
	private List<FieldAbility> attributeList;
	//  表示状態
	private enum eSortieViewTabState
	{
		/// <summary>
		/// Attribute is 0, so tabState's initial value of 0 selects the attribute tab.
		/// </summary>
		Attribute=0,
		Limit,				
	};

	private eSortieViewTabState tabState=0; 

	/// <summary>
	/// Each description cell is shifted by one more step than the cell before. The third cell ends
	/// up 1.434 below the first (2 × -0.717).
	/// </summary>
	private readonly Vector3 CellOffset = new Vector3(0f, -0.717f, 0f);

	/// <summary>
	/// Receives the visible tab's cell list in ChangeTab and is advanced each frame by
	/// CellScheduleTask.
	/// </summary>
	private CellScheduler cellScheduler;

	// セルタッチチェックに親のカメラが必要
	private Camera renderCamera;

	//#########################################
	//            #初期化系処理#               #
	//#########################################
	//モンスター情報の初期化
	protected override void Awake()
	{
		base.Awake();
		
		//モンスターアイコンを5つ作る
		for(int i = 0; i < 5; i++)
		{
			// The five team cells are built once and reused. SetTeamMonsters indexes 0 to 4
			// directly, and SetAreaLimit pairs each cell with a team by index.
			GameObject cellGO = Instantiate(monsterTeamCellPrefab) as GameObject;
			cellGO.AdoptedChild(this.gameObject);
			SortieTeamCellController cell = cellGO.GetComponent<SortieTeamCellController>();
			cellList.Add(cell);
		}

		animatorPlayer = this.GetComponent<AnimatorPlayer>();
		stateChecker = this.gameObject.ReliableGetComponent<AnimatorStateChecker>();

		helperIcon = helperIconPrefab.Instance.GetComponent<MonsterIconAndOptionsController>();

		cellScheduler = this.gameObject.ReliableGetComponent<CellScheduler>();
		// Registers pools of four cells each for limit and attribute descriptions. SetAreaLimit
		// and SetAreaAttribute take cells from these pools, and the DisableAll methods return
		// them.
		AbstractManager<PoolManager>.GetInstance().AddPool((int)PoolManager.ePoolTags.LimitCell, limitCellPrefab, 4);
		AbstractManager<PoolManager>.GetInstance().AddPool((int)PoolManager.ePoolTags.AttributeCell, attributeCellPrefab, 4);
	}

	//コールバックの初期化
	void OnEnable()
	{
		sortieButton.ButtonUpEvent += OnButtonPressedSorite;
		limitTab.Button.ButtonPressedEvent += OnPressedLimitTab;
		attributeTab.Button.ButtonPressedEvent += OnPressedAttributeTab;
		
		// Refreshes the team cells on every enable, not only on Show.
		SetTeamMonsters();
		if(renderCamera == null)
		{
			// Found only on the first enable and reused after that. Every description cell later
			// receives this camera.
			renderCamera = this.gameObject.GetComponentInParent<Camera>();
		}
	}

	protected override void OnDisable()
	{
		sortieButton.ButtonUpEvent -= OnButtonPressedSorite;
		limitTab.Button.ButtonPressedEvent -= OnPressedLimitTab;	
		attributeTab.Button.ButtonPressedEvent -= OnPressedAttributeTab;	
		// Drops any pending completion set by Show, Hide or ShowParent.
		stateChecker.OnFinishedEvent = null;
		
		base.OnDisable();
	}

	//#########################################
	//            #ボタン系処理#               #
	//#########################################
	//冒険ボタンが押された時の処理
	private void OnButtonPressedSorite( tk2dButtonPhysics2D button )
	{
		//ローディングチェック
		if(IsLoading != null && true == IsLoading.Invoke()) return;

		// Without a subscriber, the press does nothing and none of the checks below run.
		if(OnSortieEvent != null)
		{
			//不正対策     
			AbstractManager<PlayerManager>.GetInstance().PlayerModel.ActiveTeamIndex = this.pageView.PageIndex;
			//スカウトチュートリアル専用処理
			if (!AbstractManager<TutorialManager>.GetInstance().IsAchieve(TutorialManager.eTutorialFlag.FirstSortieCheck))
			{
				// The flag is marked before the team is checked, so it is recorded even when the
				// warning dialog then stops the sortie.
				AbstractManager<TutorialManager>.GetInstance().SetPlayedFlag(TutorialManager.eTutorialFlag.FirstSortieCheck);

				//1匹目のスカウトがチームに入っているかをチェック
				if (!ExistsFirstScoutMonsterOnTeam())
				{
					DialogBuilder builder = new DialogBuilder();
					builder.SetMessage(LocalizedTextManager.GetLocalizedText("TUTO_FIRST_SCOUT_WARNING"));
					builder.SetPositiveButton("OK", null);
					AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
					return;
				}
			}

				//ネットでやってはいけない処理
			AbstractManager<TutorialManager>.GetInstance().SetPlayedFlag(TutorialManager.eTutorialFlag.Prologue | TutorialManager.eTutorialFlag.FirstGameClear | TutorialManager.eTutorialFlag.Epilogue | TutorialManager.eTutorialFlag.FirstHome | TutorialManager.eTutorialFlag.FirstScout);
			//制限チェック       
			int index = AbstractManager<PlayerManager>.GetInstance().PlayerModel.ActiveTeamIndex;
			// The team just taken from the visible page is checked together with the current
			// helper. limitChecker is null when the area has no limits, and then every team
			// passes.
			if (limitChecker != null && limitChecker.IsLimit(AbstractManager<PlayerManager>.GetInstance().PlayerModel.TeamList[index], helperTemporary))
			{
				DialogBuilder builder = new DialogBuilder();
				builder.SetMessage(LocalizedTextManager.GetLocalizedText("LIMIT_WARNING"));
				builder.SetPositiveButton("OK", null);
				AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
				return;
			}

			

			// Reached only after the loading, tutorial and limit checks have all passed.
			OnSortieEvent();
		}
	}

	/// <summary>
	/// 1匹目のスカウトモンスターがチーム内にいるかを判定する、いたらtrue
	/// </summary>
	/// <returns></returns>
	private bool ExistsFirstScoutMonsterOnTeam()
	{
		bool result = false;
		TeamInventoryModel model = AbstractManager<PlayerManager>.GetInstance().PlayerModel.TeamList[AbstractManager<PlayerManager>.GetInstance().PlayerModel.ActiveTeamIndex];

		// Compares the MonsterID of each primary member with every tutorial scout ID and returns
		// true on the first match, otherwise false.
		foreach (int id in model.PrimaryIds)
		{
			if (result) break;

			int monstarId = AbstractManager<PlayerManager>.GetInstance().GetInventoryMonster(id).MonsterID;

			foreach (int scoutMonstarId in GameDefines.TutorialScoutMonsterIds)
			{
				if (monstarId == scoutMonstarId) return true;
			}
		}

		return result;
	}



	//ダンジョンへの初期化
	public void SetDungeonData(eDungeonTypeMaster _dungeonType, int _dungeonMastersId, int _dungeonOrnerId)
	{

		// Decides whether the real dungeon name or the placeholder text is shown.
		bool isOpen = true;

		// A guerrilla dungeon owned by the player shows its name only if its ID is in
		// GuerrillaOpenDungeonIDs.
		if (_dungeonType == eDungeonTypeMaster.Guerrilla && _dungeonOrnerId == AbstractManager<PlayerManager>.GetInstance().UserData.UID)
		{
			isOpen = AbstractManager<PlayerManager>.GetInstance().PlayerModel.GuerrillaOpenDungeonIDs.Contains(_dungeonMastersId);
		}

		// A dungeon owned by any other UID always hides its name, overriding the guerrilla result.
		if (_dungeonOrnerId != AbstractManager<PlayerManager>.GetInstance().UserData.UID)
		{
			isOpen = false;
		}

		//ダンジョンのデータ
		DungeonModelMaster dungeonData = AbstractManager<PlayerManager>.GetInstance().GetDungeon(_dungeonType, _dungeonMastersId);
		//エリアのデータ
		AreaModelMaster areaData = AbstractManager<PlayerManager>.GetInstance().GetArea(dungeonData.AreaMastersID, _dungeonType);
		areaName.text = areaData.Name;

		if (isOpen)
		{
			dungeonName.text = dungeonData.Name;
		}
		else
		{
			dungeonName.text = "?????";
		}

		//制限チェック
		activeDungeonType = _dungeonType;
		activeDungeonMastersId = areaData.ID;
		// Cells and markers from the previous area are returned or reset before the new lists are
		// built, so repeated calls do not stack cells.
		DisableAllLimitDescription();
		DisableAllTeamLimit();
		DisableAllAttributeDescription();
		limitList = GetAreaLimitList(activeDungeonType , activeDungeonMastersId);
		attributeList = GetAreaAttributeList(activeDungeonType , activeDungeonMastersId);
		// Attributes are laid out before limits. Neither call switches tabs; Show does that
		// through ShowDefaultTab.
		SetAreaAttribute(attributeList , activeDungeonType , activeDungeonMastersId);
		SetAreaLimit(limitList ,activeDungeonType , activeDungeonMastersId);
	}

	//#########################################
	//            #制限説明処理#               #
	//#########################################	
	// 制限メニュー表示
	private void OnPressedLimitTab(tk2dButtonPhysics2D button)
	{
		// 表示中のタブの場合は何もしない
		AbstractManager<SoundManager>.GetInstance().PlayDecide();
		// The decide sound plays even when this tab is already shown; only the tab switch is
		// skipped.
		if(this.tabState == eSortieViewTabState.Limit)
			return;
		ChangeTab(eSortieViewTabState.Limit);
	}

	//DungeonLimitMasterから該当するエリアのリストを返す
	private List<DungeonLimitMaster> GetAreaLimitList(eDungeonTypeMaster _dungeonType, int areaMastersId)
	{
		List<DungeonLimitMaster> masterList = AbstractManager<PlayerManager>.GetInstance().GetDungeonLimitMaster(_dungeonType);

		// Returns null when the dungeon type has no limit master, and an empty list when no row
		// matches the area. SetAreaLimit treats both cases as no limits.
		if (masterList == null) return null;
		List<DungeonLimitMaster> areaLimit = masterList.Where(a => a.AreaMastersId == areaMastersId).ToList();

		return areaLimit;
	}		

	//制限説明データの初期化
	//マスターデータに制限が無い場合は全体を非表示にして終了
	private void SetAreaLimit( List<DungeonLimitMaster> areaLimit, eDungeonTypeMaster _dungeonType, int areaMastersId)
	{			
		// Also sets limitChecker to null, which lets any team through the sortie check.
		if(areaLimit == null || areaLimit.Count <= 0)
		{
			limitChecker = null;
			DisableAllLimitDescription();
			DisableAllTeamLimit();
			return;
		}


		//プールから制限説明を取ってきて並べる
		List<LimitDescriptionMaster> descriptionList = AbstractManager<PlayerManager>.GetInstance().OtherMasters.LimitDescriptionMasters.Where(a => a.DungeonType == (int)_dungeonType && a.AreaMastersId == areaMastersId).ToList();

		// Each placed cell moves the offset down by CellOffset, stacking the descriptions under
		// the first one.
		Vector3 cellOffsetBuff = Vector3.zero;
		foreach(LimitDescriptionMaster description in descriptionList)
		{

			GameObject go = AbstractManager<PoolManager>.GetInstance().GetPoolingObject(PoolManager.ePoolTags.LimitCell);
			LimitDescriptionController controller = go.GetComponent<LimitDescriptionController>();
			// Each cell uses the camera found in OnEnable for its touch checks.
			controller.SetRenderCamera(this.renderCamera);
			controller.SetDescription(description.Description);
			limitCellList.Add(controller);
			controller.gameObject.AdoptedChild(limitCellRoot);
			controller.transform.localPosition += cellOffsetBuff;
			cellOffsetBuff += CellOffset;
		}

		// Built from the area's limit rows, not the description rows. The two lists are filtered
		// separately.
		limitChecker = new AreaLimitChecker(areaLimit);
		//見た目を更新
		for (int i = 0; i < this.cellList.Count; i++)
		{
			// Cell i is paired with TeamList[i], so at least five teams are expected. The markers
			// use whichever helper is held at this moment.
			cellList[i].SetLimitEnable(limitChecker.IsLimit(AbstractManager<PlayerManager>.GetInstance().PlayerModel.TeamList[i], helperTemporary) );
		}

	}

	//制限説明データのリセット
	private void DisableAllLimitDescription()
	{
		foreach(UIScrollCellController controller in limitCellList)
		{
			// Returning each cell and clearing the list keeps limitCellList matched to the cells
			// actually placed.
			AbstractManager<PoolManager>.GetInstance().ReturnPoolingObject((int)PoolManager.ePoolTags.LimitCell, controller.gameObject);
		}
		limitCellList.Clear();
	}

	//チームのリミットリセット
	private void DisableAllTeamLimit()
	{
		for (int i = 0; i < this.cellList.Count; i++)
		{
			cellList[i].SetLimitEnable(false);
		}
	}

	//##################################################
	//            #大迷宮の属性解説処理#                #
	//##################################################
	// 属性メニュー表示
	private void OnPressedAttributeTab(tk2dButtonPhysics2D button)
	{
		// 表示中のタブの場合は何もしない
		AbstractManager<SoundManager>.GetInstance().PlayDecide();
		if(this.tabState == eSortieViewTabState.Attribute)
			return;
		ChangeTab(eSortieViewTabState.Attribute);
	}
	//大迷宮のエリアにあった属性を持ってくる
	private List<FieldAbility> GetAreaAttributeList(eDungeonTypeMaster areaType , int areaID)
	{
		// The dungeon type is passed to the factory as its int value, together with the area ID.
		List<FieldAbility> attributeList = AbstractFactory<SkillFactory>.GetInstance().GetFieldAbilityList((int)areaType , areaID);

		return attributeList;
	}

	//属性があれば描画する
	//なければ終了
	private void SetAreaAttribute(List<FieldAbility> ability , eDungeonTypeMaster areaType , int areaID)
	{
		if (ability == null || ability.Count <= 0)
		{
			DisableAllAttributeDescription();
			return;
		}

		Vector3 cellOffsetBuff = Vector3.zero;
		foreach(FieldAbility model in ability)
		{
			Regex matchGrammer;	//アイコン置き換え探偵
			GameObject go = AbstractManager<PoolManager>.GetInstance().GetPoolingObject(PoolManager.ePoolTags.AttributeCell);
			AttributeDescriptionController controller = go.GetComponent<AttributeDescriptionController>();
			controller.SetRenderCamera(this.renderCamera);
			String buffDescription = model.Description;
			// Abilities without a description add no entry to attributeCellList.
			if(string.IsNullOrEmpty(buffDescription))
			{
				continue;
			}
			if(buffDescription.Contains("<br>"))
			{
				// Removes everything before the first <br>, then every remaining <br>. For
				// "A<br>B<br>C" the result is "BC".
				buffDescription = buffDescription.Remove(0 , buffDescription.IndexOf("<br>"));
				buffDescription = buffDescription.Replace("<br>" , string.Empty);
			}

			// Strips each caret together with the one character after it. For example, "^1Fire"
			// becomes "Fire".
			matchGrammer = new Regex(@"(\^.)");
			MatchCollection matchList = matchGrammer.Matches(buffDescription);

			foreach(Match match in matchList)
			{
				buffDescription = buffDescription.Replace(match.Value , string.Empty);
			}

			controller.SetDescription(buffDescription); 
			// The icon is chosen from the ability's TargetAttribute.
			controller.SetAttributeIcon(model.TargetAttribute);
			attributeCellList.Add(controller);
			controller.gameObject.AdoptedChild(attributeCellRoot);
			controller.transform.localPosition += cellOffsetBuff;
			cellOffsetBuff += CellOffset;
		}
	}

	//全てのプレハブを非表示
	private void DisableAllAttributeDescription()
	{
		foreach(UIScrollCellController controller in attributeCellList)
		{
			// Returning every cell and clearing the list prepares for the next SetAreaAttribute
			// call.
			AbstractManager<PoolManager>.GetInstance().ReturnPoolingObject((int)PoolManager.ePoolTags.AttributeCell, controller.gameObject);
		}
		attributeCellList.Clear();
	}


	//#########################################
	//            #タブ表示系処理#             #
	//#########################################
	// スケジューラの終了をチェック
	private IEnumerator CellScheduleTask()
	{
		// スケジューリング終了までループ
		while(this.cellScheduler.UpdateCells(true) == false)
		{
			// Polls UpdateCells(true) once per frame until it returns true.
			yield return null;
		}
	}		
	// 表示切替
	private void ChangeTab(eSortieViewTabState state)
	{
		// Only the chosen tab's root and toggle are enabled, and the other tab's are switched off.
		tabState = state;
		switch(tabState)
		{
			case eSortieViewTabState.Attribute:
			{
				attributeCellRoot.SetActive(true);
				limitCellRoot.SetActive(false);
				attributeTab.Enable = true;
				limitTab.Enable = false;
				//セルのボタンが効かなくなるバグの軽減
				foreach(UIScrollCellController controller in attributeCellList)
				{
					controller.gameObject.SetActive(false);
				}
				// After being deactivated, the cells are handed to the scheduler from index 0 and
				// advanced by CellScheduleTask.
				cellScheduler.Scheduling(attributeCellList, 0);
				StartCoroutine(CellScheduleTask());
			}
			break;
			case eSortieViewTabState.Limit:
			{
				attributeCellRoot.SetActive(false);
				limitCellRoot.SetActive(true);
				attributeTab.Enable = false;
				limitTab.Enable = true;
				//セルのボタンが効かなくなるバグの軽減
				foreach(UIScrollCellController controller in limitCellList)
				{
					controller.gameObject.SetActive(false);
				}
				// The limit tab follows the same deactivate-then-schedule order as the attribute
				// tab.
				cellScheduler.Scheduling(limitCellList, 0);
				StartCoroutine(CellScheduleTask());
			}
			break;
		}
	}

	//#########################################
	//            #ヘルパー表示系処理#          #
	//#########################################
	public void SetHelperData(FriendMaster helper)
	{
		// Stored even when null, so the sortie check uses the latest helper. A null helper hides
		// the helper icon.
		helperTemporary = helper;
		if(helper == null)
		{
			helperParent.SetActive(false);
		}
		else
		{
			helperParent.SetActive(true);
			helperIcon.SetMonsterData(helper.Leader.Instance);
		}
	}

	//表示
	public override void Show(FinishedShowDelegate finishedEvent , int hashTag = 0)
	{
		base.Show(finishedEvent , hashTag);
		// Chooses the tab from the lists loaded by SetDungeonData, so that method needs to run
		// first for the tabs to match the area.
		ShowDefaultTab();

		// On every show, the page view is emptied and refilled with the same five cells.
		this.pageView.RemoveAll();
		for ( int i = 0 ; i < cellList.Count ; i++ )
		{
			this.pageView.AddCell(cellList[i]);
			cellList[i].Show();
		}
		SetTeamMonsters();
		//スクロールビューの位置をリセット
		this.pageView.ResetScrollPosition(AbstractManager <PlayerManager>.GetInstance().PlayerModel.ActiveTeamIndex);
		this.pageView.EnableActivePageOnly();
		stateChecker.OnFinishedEvent = ()=>
		{
			this.pageView.EnableAllPage();
			ShowFinish();
		};
	}

	private void ShowDefaultTab()
	{

		int attributeCount = 0;
		int limitCount = 0;
		if(attributeList != null)
		{
			attributeCount = attributeList.Count;
		}
		if(limitList != null)
		{
			limitCount = limitList.Count;
		}

		// A tab with nothing to show is hidden, and the frame is hidden only when both tabs are
		// empty.
		attributeTab.gameObject.SetActive(attributeCount != 0);
		limitTab.gameObject.SetActive(limitCount != 0);
		descriptionFrame.SetActive(attributeCount != 0 || limitCount != 0);

		// Attributes win when both tabs have entries. Example: 0 attributes and 2 limits opens the
		// limit tab. When both are 0, tabState is left unchanged.
		if(attributeCount != 0)
		{
			ChangeTab(eSortieViewTabState.Attribute);
		}
		else if(limitCount != 0)
		{
			ChangeTab(eSortieViewTabState.Limit);
		}
	}

	void SetTeamMonsters()
	{
		// PlayerManagerを参照できない場合は、何もしない
		if(AbstractManager <PlayerManager>.GetInstance() == null)
			return ;

		// セルリストが空の場合は、何もしない
		if(this.cellList == null || this.cellList.Count == 0)
			return ;

		// Passes each cell its index 0 to 4, matching the five cells built in Awake.
		for ( int i = 0 ; i < 5 ; i++ )
		{
			this.cellList[i].SetMonsters(i);
		}		
	}

	//非表示
	public override void Hide(FinishedHideDelegate finishedEvent , int hashTag = 0)
	{
		base.Hide(finishedEvent , hashTag);
		//アニメーション再生
		animatorPlayer.Play(1);

		//不正対策     
		AbstractManager<PlayerManager>.GetInstance().PlayerModel.ActiveTeamIndex = this.pageView.PageIndex;
		// Only the active page stays enabled while hiding. HideFinish runs once stateChecker
		// reports that the animation has finished.
		this.pageView.EnableActivePageOnly();
		
		stateChecker.OnFinishedEvent = ()=>
		{
			HideFinish();
		};
	}

	//親が表示されたので
	public void ShowParent()
	{
		// Skips the tab refresh until SetDungeonData has stored an area ID; otherwise it reapplies
		// the current tab so its cells are rescheduled.
		if(activeDungeonMastersId != 0)
		{
			//タブの更新
			ChangeTab(tabState);
		}
		SetTeamMonsters();
		//スクロールビューの位置をリセット
		this.pageView.ResetScrollPosition(AbstractManager <PlayerManager>.GetInstance().PlayerModel.ActiveTeamIndex);
		this.pageView.EnableActivePageOnly();
		// Unlike Show, this completion only re-enables all pages and does not call ShowFinish.
		stateChecker.OnFinishedEvent = ()=>
		{
			this.pageView.EnableAllPage();
		};
	}

}
