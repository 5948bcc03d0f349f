/*
 * Lists the player's scout monsters, which come from a ScoutListPost request, as pooled cells in a
 * scroll view. Each cell can be bought or deleted. Show sets isLoading and sends the request, and
 * Success builds the cells. Until the list arrives ShowUpdate waits, then it lets CellScheduler
 * animate the cells in before finishing the show and running the first-scout tutorial. Buying goes
 * through BuyScoutMonsterView and deleting through ScoutCancelPost, and both call RemoveScout and
 * show the empty-list notice once no cells remain. Hide runs the scheduler the other way and
 * returns every cell to the pool.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ScoutViewController : UIConnectionViewController
{
	/// <summary>
	/// Holds the cells currently shown, in the same order as the scroll view; the count label and
	/// the scheduler both read it.
	/// </summary>
	private List<UIScrollCellController> cellList = new List<UIScrollCellController>();

	private const int PooledCellCount = 15;

	[SerializeField]
	private GameObject displayCell;

	[SerializeField]
	private UIScrollViewController scrollView;

	[SerializeField]
	private UISubViewPrefab buyScoutMonsterView;

	[SerializeField]
	private tk2dTextMesh scoutMonsterCount;

	private CellScheduler cellScheduler;

	private ScoutDialogController scoutDialog;

	private ScoutListReceived scoutList;

	private bool isLoading;

	private BuyScoutMonsterView buyScoutController;

	private UITabController tabController;

	/// <summary>
	/// Kept in a field because DeleteScoutRetry takes no arguments and also serves as the retry
	/// callback.
	/// </summary>
	private ScoutCellController deleteTargetMonster;

	/// <summary>
	/// Creates the Scout pool of 15 cells and hides the buy view before base.Awake runs.
	/// </summary>
	protected override void Awake()
	{
		cellScheduler = gameObject.ReliableGetComponent<CellScheduler>();
		scrollView.OnUpCellHandler = new Action<UIScrollCellController>(OnPressedCell);
		buyScoutController = buyScoutMonsterView.Instance.GetComponent<BuyScoutMonsterView>();
		scoutDialog = buyScoutController.ScoutDialogController;
		buyScoutController.gameObject.SetActive(false);
		AbstractManager<PoolManager>.GetInstance ().AddPool (PoolManager.ePoolTags.Scout, displayCell, PooledCellCount);

		base.Awake();
	}

	protected override void Start()
	{
		base.Start();
	}

	public void SetTabController(UITabController tab)
	{
		tabController = tab;
	}

	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show(finishedEvent, hashTag);
		// Set before the request so ShowUpdate stays idle until ShowEvent has built the cells; the
		// count shown here is whatever cellList holds at this moment.
		isLoading = true;
		Retry();
		UpdateScoutCount();
	}

	protected override void Retry()
	{
		ScoutListPost scoutPost = new ScoutListPost();
		scoutPost.OnReceivedResponseEvent = OnReceivedPostResult;
		WWWPost(scoutPost, scoutPost);
	}

	/// <summary>
	/// Does nothing, so if the request is cancelled isLoading stays true and ShowUpdate keeps
	/// returning early.
	/// </summary>
	protected override void Cancel()
	{
	}

	protected override void Success( WWWReceivedBaseModel received )
	{
		scoutList = received as ScoutListReceived;
		ShowEvent(scoutList);
	}

	/// <summary>
	/// The list is sorted in place with SortByTime, and entries whose State is 2 get no cell and
	/// are not counted. If, for example, three of five entries have State 2, two cells are built
	/// and the empty-list notice does not show. Scheduling then readies the cells for ShowUpdate.
	/// </summary>
	private void ShowEvent(ScoutListReceived received)
	{
		cellList.Clear();
		scrollView.RemoveAll();
		int count = 0;

		if (received.ScoutList != null)
		{
			received.ScoutList.ScoutMonsters.Sort( new ScoutListReceived.ScoutMonster.SortByTime() );
		}

		if (received.ScoutList != null && 0 < received.ScoutList.ScoutMonsters.Count)
		{
			foreach (ScoutListReceived.ScoutMonster scouIconMonster in received.ScoutList.ScoutMonsters)
			{
				if (scouIconMonster.State == 2) 
				{
					continue;
				}

				count++;
				var poolObj = AbstractManager<PoolManager>.GetInstance().GetPoolingObject(PoolManager.ePoolTags.Scout);
				var obj = poolObj.GetComponent<ScoutCellController>();
				obj.OnPressedIconEvent = new Action<ScoutListReceived.ScoutMonster>(OnPressedIcon);
				obj.OnPressedCancel = new Action<ScoutCellController>(OnPressedDelete);
				obj.SetMonsterData(scouIconMonster);
				scrollView.AddCell(obj);
				cellList.Add(obj);
			}
		}

		cellScheduler.Scheduling(cellList, 0);

		if( 0 == count )
		{
			ShowDontExistsScoutMonster();
		}

		UpdateScoutCount();
		isLoading = false;
	}

	private void UpdateScoutCount()
	{
		// Fills the localized SCOUT_COUNT format with the number of cells and the fixed 50.
		scoutMonsterCount.text = string.Format(LocalizedTextManager.GetLocalizedText("SCOUT_COUNT"), cellList.Count, 50 );
	}

	private void OnPressedIcon(ScoutListReceived.ScoutMonster scoutMonster)
	{
		// Presses the scroll view does not report as inside its scroll area are ignored, the same
		// guard that deletion uses.
		if(scrollView.IsContainScrollArea() == false)
		{
			return;
		}

		var masterData = PlayerManager.GetMonsterMaster(scoutMonster.MonsterID);

		AbstractManager<TitleManager>.GetInstance().MainTabController.ShowMonsterInfo(
			masterData, (int)scoutMonster.Exp, scoutMonster.Plus, 0, scoutMonster.SkillRank, 0, false, false, MonsterStatusCategoryController.eStatusType.BP );
	}

	private void OnPressedDelete(ScoutCellController scoutMonster)
	{
		if(scrollView.IsContainScrollArea() == false)
		{
			return;
		}

		AbstractManager<SoundManager>.GetInstance().PlayDecide();

		DialogBuilder dialog = new DialogBuilder();

		MonsterModelMaster masterData = PlayerManager.GetMonsterMaster(scoutMonster.ScoutMonster.MonsterID);
		dialog.SetMessage(string.Format(LocalizedTextManager.GetLocalizedText("SCOUT_DELETE_MSG"), masterData.Name));
		// Only the positive button stores the target and sends the cancel post; choosing negative
		// changes nothing.
		dialog.SetPositiveButton(
			LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"),
			() => {
				deleteTargetMonster = scoutMonster;
				DeleteScoutRetry();
			}
		);
		dialog.SetNegativeButton(LocalizedTextManager.GetLocalizedText("NEGATIVE_TEXT"));
		AbstractManager<DialogManager>.GetInstance().ShowDialog(dialog, false);
	}

	/// <summary>
	/// The cell is removed at once, but the empty-list notice waits until this dialog is closed.
	/// </summary>
	private void DeleteScoutSuccess(WWWReceivedBaseModel received)
	{
		RemoveScout(deleteTargetMonster);
		deleteTargetMonster = null;
		UpdateScoutCount();
		DialogBuilder dialog = new DialogBuilder();
		dialog.SetMessage(LocalizedTextManager.GetLocalizedText("SCOUT_DELETED"));
		dialog.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), () => {
			if (scrollView.GetCellCount() == 0)
			{
				ShowDontExistsScoutMonster();
			}
		});
		AbstractManager<DialogManager>.GetInstance().ShowDialog(dialog, false);
	}

	/// <summary>
	/// The client is given no OnCancelEvent, so a cancelled delete keeps deleteTargetMonster and
	/// leaves the cell in place.
	/// </summary>
	private void DeleteScoutRetry()
	{
		ScoutCancelPost playPost = new ScoutCancelPost();
		ConnectionClient client = new ConnectionClient();
		playPost.SetCancelScoutId(deleteTargetMonster.ScoutMonster.ScoutID);
		client.OnSuccessEvent = DeleteScoutSuccess;
		client.OnRetryEvent = DeleteScoutRetry;
		playPost.OnReceivedResponseEvent = client.OnReceivedPostResult;
		
		client.WWWPost(playPost, playPost, true, 1f);
	}

	/// <summary>
	/// Runs once: the FirstScout flag is set before any dialog appears. If server time is within
	/// two days of account creation, three ENABLE dialogs follow; otherwise three DISABLE dialogs
	/// and a FINISH dialog follow. Either way the last OK calls onFinishedEvent. For example, an
	/// account created on day 0 at noon and opened on day 1 gets the ENABLE chain. Once the flag is
	/// achieved the callback runs at once.
	/// </summary>
	private void CheckTurorial(Action onFinishedEvent)
	{
		if(!AbstractManager<TutorialManager>.GetInstance().IsAchieve(TutorialManager.eTutorialFlag.FirstScout))
		{
			AbstractManager<TutorialManager>.GetInstance().SetPlayedFlag(TutorialManager.eTutorialFlag.FirstScout);
			DateTime lastTime = Eclair.UnixTime.UnixTimeToDateTime(AbstractManager<PlayerManager>.GetInstance().PlayerModel.UserCreateTime);
			DateTime serverTime = AbstractManager<PlayerManager>.GetInstance().PlayerModel.ServerTimeFromDateTime;
			DateTime loginTime = lastTime.AddDays(2);
			if(serverTime < loginTime)
			{
				DialogBuilder dialog = new DialogBuilder();
				dialog.SetMessage(LocalizedTextManager.GetLocalizedText("TUTORIAL_SCOUT_ENABLE_1"));
				dialog.SetPositiveButton(LocalizedTextManager.GetLocalizedText("TUTORIAL_NEXT"),
				() => {
					DialogBuilder successDialog = new DialogBuilder();
					successDialog.SetMessage(LocalizedTextManager.GetLocalizedText("TUTORIAL_SCOUT_ENABLE_2"));
					successDialog.SetPositiveButton(LocalizedTextManager.GetLocalizedText("TUTORIAL_NEXT"),
						() => {
							DialogBuilder cancelDialog = new DialogBuilder();
							cancelDialog.SetMessage(LocalizedTextManager.GetLocalizedText("TUTORIAL_SCOUT_ENABLE_3"));
							cancelDialog.SetPositiveButton(LocalizedTextManager.GetLocalizedText("OK_TEXT"), onFinishedEvent);
							AbstractManager<DialogManager>.GetInstance().ShowDialog(cancelDialog, true);
						}
					);
					AbstractManager<DialogManager>.GetInstance().ShowDialog(successDialog, true);
				});
				AbstractManager<DialogManager>.GetInstance().ShowDialog(dialog, true);
			}
			else
			{
				DialogBuilder dialog = new DialogBuilder();
				dialog.SetMessage(LocalizedTextManager.GetLocalizedText("TUTORIAL_SCOUT_DISABLE_1"));
				dialog.SetPositiveButton(LocalizedTextManager.GetLocalizedText("TUTORIAL_NEXT"),
					() => {
						DialogBuilder successDialog = new DialogBuilder();
						successDialog.SetMessage(LocalizedTextManager.GetLocalizedText("TUTORIAL_SCOUT_DISABLE_2"));
						successDialog.SetPositiveButton(LocalizedTextManager.GetLocalizedText("TUTORIAL_NEXT"),
							() => {
								DialogBuilder cancelDialog = new DialogBuilder();
								cancelDialog.SetMessage(LocalizedTextManager.GetLocalizedText("TUTORIAL_SCOUT_DISABLE_3"));
								cancelDialog.SetPositiveButton(LocalizedTextManager.GetLocalizedText("TUTORIAL_NEXT"),
									() => {
										DialogBuilder finishedDialog = new DialogBuilder();
										finishedDialog.SetMessage(LocalizedTextManager.GetLocalizedText("TUTORIAL_SCOUT_FINISH"));
										finishedDialog.SetPositiveButton(LocalizedTextManager.GetLocalizedText("OK_TEXT"), onFinishedEvent);
										AbstractManager<DialogManager>.GetInstance().ShowDialog(finishedDialog, true);
									}
								);
								AbstractManager<DialogManager>.GetInstance().ShowDialog(cancelDialog, true);
							}
						);
						AbstractManager<DialogManager>.GetInstance().ShowDialog(successDialog, true);
					});
					AbstractManager<DialogManager>.GetInstance().ShowDialog(dialog, true);
			}
		}
		else
		{
			if(onFinishedEvent != null) onFinishedEvent.Invoke();
		}
	}

	private void ShowDontExistsScoutMonster()
	{
		DialogBuilder dialog = new DialogBuilder();
		dialog.SetMessage(LocalizedTextManager.GetLocalizedText("SCOUT_NO_MONSTER"));
		dialog.SetPositiveButton(LocalizedTextManager.GetLocalizedText("OK_TEXT"), () => {
			CheckTurorial(() => {
			});
		});
		AbstractManager<DialogManager>.GetInstance().ShowDialog(dialog, false);
	}

	private void OnPressedCell(UIScrollCellController cell)
	{
		if (IsAnimation)
		{
			return;
		}

	    var displayCell = cell as ScoutCellController;

		// Only cells in the Sell state that have not expired open the buy dialog; the buy view is
		// activated first because Awake left it inactive.
		if (displayCell != null && displayCell.ScoutMonster.State == (int)ScoutCellController.eScoutState.Sell && !displayCell.IsExpiration)
		{
			buyScoutController.gameObject.SetActive(true);
			scoutDialog.SetParams(displayCell.ScoutMonster);
			scoutDialog.Show(null, 0);
			// Assigned on every press, which replaces the handler from an earlier cell, so the
			// result always applies to the cell pressed last.
			scoutDialog.OnPressedEvent = (result) => {

				scoutDialog.Hide(null, 0);

				if (result)
				{
					BuyEvent(displayCell);
				}
				else
				{
					scoutDialog.Hide(null, 0);
				}
			};
		}
	}

	private void BuyEvent(ScoutCellController scoutMonsterCell)
	{
		ScoutListReceived.ScoutMonster displayScoutMonster = scoutMonsterCell.ScoutMonster;
		// Gold equal to the price is enough; for example, 500 gold buys a 500-price scout, and
		// only 499 or less shows the dialog.
		if (AbstractManager<PlayerManager>.GetInstance().PlayerModel.Gold < displayScoutMonster.Price)
		{
			DialogBuilder dialog = new DialogBuilder();
			dialog.SetMessage(LocalizedTextManager.GetLocalizedText("SCOUT_ENOUGH_MONEY"));
			dialog.SetPositiveButton(LocalizedTextManager.GetLocalizedText("OK_TEXT"));
			AbstractManager<DialogManager>.GetInstance().ShowDialog(dialog, false);
		}
		else
		{
			buyScoutController.BuyMonster(scoutMonsterCell, OnFinishedBuyEvent);
		}
	}

	/// <summary>
	/// On success, gold is reduced locally by the price, and every monster returned is added to
	/// both the inventory and the collection before the cell is removed. The count label is
	/// refreshed on both outcomes.
	/// </summary>
	private void OnFinishedBuyEvent(bool isSuccess, ScoutCellController scoutCell, ScoutMonsterReceived scoutReceived)
	{
		if (isSuccess)
		{
			ScoutListReceived.ScoutMonster scoutMonster = scoutCell.ScoutMonster;
			AbstractManager<PlayerManager>.GetInstance().AppendGold(-scoutMonster.Price);

			if (scoutReceived.ScoutList != null)
			{
				foreach (var monster in scoutReceived.ScoutList.MonsterList)
				{
					AbstractManager<PlayerManager>.GetInstance().AppendInventoryMonster(monster);
					AbstractManager<PlayerManager>.GetInstance().AppendMonsterCollection(monster.MonsterID);
				}
			}

			RemoveScout(scoutCell);

			DialogBuilder dialog = new DialogBuilder();
			dialog.SetMessage(LocalizedTextManager.GetLocalizedText("SCOUT_SUCCESS"));
			dialog.SetPositiveButton(LocalizedTextManager.GetLocalizedText("OK_TEXT"), () => {
				if (scrollView.GetCellCount() == 0)
				{
					ShowDontExistsScoutMonster();
				}
			});
			AbstractManager<DialogManager>.GetInstance().ShowDialog(dialog, false);
		}
		else
		{
			DialogBuilder dialog = new DialogBuilder();
			dialog.SetMessage(LocalizedTextManager.GetLocalizedText("SCOUT_FAILED"));
			dialog.SetPositiveButton(LocalizedTextManager.GetLocalizedText("OK_TEXT"));
			AbstractManager<DialogManager>.GetInstance().ShowDialog(dialog, false);
		}

		UpdateScoutCount();
	}

	/// <summary>
	/// Undoes everything ShowEvent did for one cell: list entry, pooled object and scroll view
	/// entry.
	/// </summary>
	private void RemoveScout(ScoutCellController scoutCell)
	{
		cellList.Remove(scoutCell);
		AbstractManager<PoolManager>.GetInstance().ReturnPoolingObject(PoolManager.ePoolTags.Scout, scoutCell.gameObject);
		scrollView.Remove(scoutCell);
	}

	protected override void ShowUpdate(float deltaTime)
	{
		if(isLoading)
		{
			return;
		}

		// Cells are switched active only after the scheduler reports the sequence done; the show
		// then finishes and the tutorial check runs.
		if(cellScheduler.UpdateCells(true))
		{
			foreach(var cell in cellList)
			{
				cell.gameObject.SetActive(true);
			}
			ShowFinish();
			CheckTurorial(null);
		}
	}

	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		// Scheduled before base.Hide so HideUpdate has the current cells to run backwards.
		cellScheduler.Scheduling(cellList, 0);
		base.Hide(finishedEvent, hashTag);
	}

	protected override void HideUpdate(float deltaTime)
	{
		// When the reverse run completes, every cell goes back to the pool and both the scroll
		// view and the list are emptied, so the next Show rebuilds from nothing.
		if(cellScheduler.UpdateCells(false))
		{
			foreach(var cell in cellList)
			{
				AbstractManager<PoolManager>.GetInstance().ReturnPoolingObject(PoolManager.ePoolTags.Scout, cell.gameObject);
			}
			scrollView.RemoveAll();
			cellList.Clear();
			HideFinish();
		}
	}
}
