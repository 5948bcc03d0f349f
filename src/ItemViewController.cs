/*
 * Shows the player's tickets as pooled scroll cells and lets each one be used. Show posts a
 * ticket-list request. OnSuccessGetTicketList fills the list, skipping gacha tickets outside their
 * event window, and ShowUpdate waits for the cell scheduler before revealing the cells and
 * finishing the show. Tapping a cell opens a dialog chosen by ticket type. Box, stamina and
 * dungeon tickets then run a TicketClient request and take one from the count on success, while
 * gacha tickets jump to the gacha tab. isConnecting blocks taps and hiding during a request, and
 * isLoading holds off ShowUpdate until the list arrives.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ItemViewController : UIViewController
{
	[SerializeField]
	private UIScrollViewController scrollView;
	[SerializeField]
	private GameObject itemCellPrefab;
	
	private List<UIScrollCellController> cellList = new List<UIScrollCellController>();
	private GameObjectPool itemPool;
	private CellScheduler cellScheduler;
	/// <summary>
	/// isLoading is true from the list request until its cells are added. isConnecting is true from
	/// TicketClient.Run until its callback.
	/// </summary>
	private bool isLoading;
	private bool isConnecting;

	protected override void Awake()
	{
		base.Awake();
		this.itemPool = new GameObjectPool(this.itemCellPrefab, 10, this.gameObject);
		this.cellScheduler = this.gameObject.ReliableGetComponent<CellScheduler>();
		this.scrollView.OnUpCellHandler = new Action<UIScrollCellController>(this.OnPressedItem);
	}

	private void OnPressedItem(UIScrollCellController cell)
	{
		if (this.isConnecting) {
			return;
		}
		ItemCellController item = cell as ItemCellController;
		switch ((TicketMaster.eTicketType)item.CurrentTicketMaster.TicketType) {
		// Continue tickets only show information. With a null action the dialog gets no negative
		// button.
		case TicketMaster.eTicketType.Continue:
			this.ShowDialog(LocalizedTextManager.GetLocalizedText("USE_CONTINUE_TICKET"), null);
			break;
		case TicketMaster.eTicketType.Box:
			// The box message includes the player's current box limit.
			string dialogMessage = string.Format(LocalizedTextManager.GetLocalizedText("USE_BOX_TICKET"), AbstractManager<PlayerManager>.GetInstance().PlayerModel.BoxLimit);
			this.ShowDialog(dialogMessage, () => {
				// The expansion check runs when the player confirms, not when the cell is tapped,
				// so it reads the player state at that moment.
				if (AbstractManager<PlayerManager>.GetInstance().PlayerModel.CanExpansionBox) {
					TicketClient client = new TicketClient(item.CurrentTicketMaster, (result) => {
						this.isConnecting = false;
						if (result) {
							// On success the local ticket count drops by one and the cell is
							// refreshed, without fetching the list again.
							item.CurrentTicket.UseTicket(1);
							item.SetTicket(item.CurrentTicket);
						}
					});
					// Set before Run and cleared in the callback whatever the result, so a failed
					// request still unblocks taps and hiding.
					this.isConnecting = true;
					client.Run();
				} else {
					DialogBuilder builder = new DialogBuilder();
					builder.SetMessage(LocalizedTextManager.GetLocalizedText("DONT_EXPANSION_BOX"));
					builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), null);
					AbstractManager<DialogManager>.GetInstance().ShowDialog(builder);
				}
			});
			break;
		case TicketMaster.eTicketType.Stamina:
			this.ShowDialog(LocalizedTextManager.GetLocalizedText("USE_STAMINA_TICKET"), () => {
				if (AbstractManager<PlayerManager>.GetInstance().PlayerModel.CanStaminaRecovery) {
					TicketClient client = new TicketClient(item.CurrentTicketMaster, (result) => {
						this.isConnecting = false;
						if (result) {
							item.CurrentTicket.UseTicket(1);
							item.SetTicket(item.CurrentTicket);
						}
					});
					this.isConnecting = true;
					client.Run();
				} else {
					DialogBuilder builder = new DialogBuilder();
					builder.SetMessage(LocalizedTextManager.GetLocalizedText("ALREADY_STAMINA_MAX"));
					builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("OK_TEXT"), null);
					AbstractManager<DialogManager>.GetInstance().ShowDialog(builder);
				}
			});
			break;
		case TicketMaster.eTicketType.Dungeon:
			this.ShowDialog(LocalizedTextManager.GetLocalizedText("USE_DUNGEON_TICKET"), () => {
				// Dungeon tickets are sent without any local precondition check.
				TicketClient client = new TicketClient(item.CurrentTicketMaster, (result) => {
					this.isConnecting = false;
					if (result) {
						item.CurrentTicket.UseTicket(1);
						item.SetTicket(item.CurrentTicket);
					}
				});
				this.isConnecting = true;
				client.Run();
			});
			break;
		case TicketMaster.eTicketType.Gacha:
			this.ShowDialog(LocalizedTextManager.GetLocalizedText("USE_GACHA_TICKET"), () => {
				// Gacha tickets are not used up here. Confirming only switches the main tab.
				AbstractManager<TitleManager>.GetInstance().MainTabController.Select((int)eTitleMainTabID.Gacha);
			});
			break;
		}
	}

	private void ShowDialog(string msg, Action positiveEvent)
	{
		DialogBuilder builder = new DialogBuilder();
		builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), positiveEvent);
		// Only dialogs that have an action get a negative button, and that button has no action.
		if (positiveEvent != null) {
			builder.SetNegativeButton(LocalizedTextManager.GetLocalizedText("NEGATIVE_TEXT"), null);
		}
		builder.SetMessage(msg);
		AbstractManager<DialogManager>.GetInstance().ShowDialog(builder);
	}

	public override void Show(UIViewController.FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show(finishedEvent, hashTag);
		this.OnRetryGetTicketList();
	}

	protected override void ShowUpdate(float deltaTime)
	{
		// Nothing runs until the list reply has been applied.
		if (this.isLoading) {
			return;
		}
		// Once the scheduler reports it is done, each cell is activated and set to white before
		// ShowFinish.
		if (this.cellScheduler.UpdateCells(true)) {
            foreach (UIScrollCellController cell in this.cellList) {
                cell.gameObject.SetActive(true);
				tk2dSpriteAndTextColor spriteText = cell.GetComponent<tk2dSpriteAndTextColor>();
				if (spriteText != null) {
					spriteText.SpriteColor = spriteText.TextColor = Color.white;
				}
            }
			this.ShowFinish();
		}
		base.ShowUpdate(deltaTime);
	}
	
	public override void Hide(UIViewController.FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		// A hide requested during a ticket request is dropped: neither base.Hide nor HideFinish
		// runs, and finishedEvent is not passed on.
		if (this.isConnecting) {
			return;
		}
		base.Hide(finishedEvent, hashTag);
		this.ResetScrollView();
		this.HideFinish();
	}
	
	#region Connection
	private void OnRetryGetTicketList()
	{
		this.isLoading = true;
		ConnectionClient connection = new ConnectionClient();
		GetTicketListPost post = new GetTicketListPost();
		post.OnReceivedResponse = connection.OnReceivedPostResult;
		// A retry sends the whole request again, which sets isLoading again.
		connection.OnRetryEvent = this.OnRetryGetTicketList;
		connection.OnSuccessEvent = this.OnSuccessGetTicketList;
		connection.WWWPost(post, post, true, 1f);
	}
	
	private void OnSuccessGetTicketList(WWWReceivedBaseModel r)
	{
		this.ResetScrollView();
		GetTicketListReceived received = r as GetTicketListReceived;
		// i counts only the cells actually added, so 0 means the list was empty or every ticket
		// was filtered out.
		int i = 0;
		PlayerManager player = AbstractManager<PlayerManager>.GetInstance();
        foreach (UserTicket userTicket in received.TicketList) {
			TicketMaster master = player.GetTicket(userTicket.TicketMastersId);
            if (master.TicketType == (int)TicketMaster.eTicketType.Gacha) {
				GachaEventMaster gacha = AbstractManager<PlayerManager>.GetInstance().OtherMasters.GachaEventMasters[master.MastersId];
				DateTime gameTime = Eclair.UnixTime.UnixTimeToDateTime(AbstractManager<PlayerManager>.GetInstance().PlayerModel.GameTimeFromUnixTime);
				// A gacha ticket is shown only when game time is strictly between its event's open
				// and close dates. A time equal to either date hides it.
				if (!(gacha.OpenDate < gameTime && gameTime < gacha.CloseDate)) {
                    continue;
                }
            }
			GameObject obj = this.itemPool.GetObject();
			ItemCellController cell = obj.GetComponent<ItemCellController>();
			cell.SetTicket(userTicket);
			this.cellList.Add(cell);
			this.scrollView.AddCell(cell);
			i ++;
		}
		// Clearing isLoading and giving the scheduler the new cells lets ShowUpdate go on.
		this.isLoading = false;
		this.cellScheduler.Scheduling(this.cellList);

		// With no cells, confirming the dialog pops this view.
		if (i == 0) {
			this.ShowDontExistsItem();
		}
	}

	private void ShowDontExistsItem()
	{
		DialogBuilder builder = new DialogBuilder();
		builder.SetMessage(LocalizedTextManager.GetLocalizedText("NOT_EXISTS_ITEM"));
		builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), delegate {
			this.navigationController.Pop();
		});
		AbstractManager<DialogManager>.GetInstance().ShowDialog(builder);
	}
	#endregion

	#region Manager
	/// <summary>
	/// Cells are removed from the scroll view and returned to the pool. The list is emptied last,
	/// because the loop reads it.
	/// </summary>
	private void ResetScrollView()
	{
		this.scrollView.RemoveAll();
		foreach (UIScrollCellController cell in this.cellList) {
			this.itemPool.ReleaseObject(cell.gameObject);
		}
		this.cellList.Clear();
	}
	#endregion
}
