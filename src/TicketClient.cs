/// <summary>
/// チケット使用リクエスト.
/// </summary>
public class TicketClient {
	/// <summary>
	/// 使用完了した際のデリケードイベント.
	/// </summary>
	public delegate void OnFinishedEvent(bool result);

	/// <summary>
	/// チケットマスター.
	/// </summary>
	private TicketMaster		currentTicket;
	/// <summary>
	/// 完了デリケートイベント.
	/// </summary>
	private OnFinishedEvent		onFinishedEvent;
	/// <summary>
	/// リクエスト中かどうか.
	/// </summary>
	private bool				isRunning;

	/// <summary>
	/// Only stores the ticket and callback; no request is sent until Run.
	/// </summary>
	public TicketClient(TicketMaster ticket, OnFinishedEvent finish) {
		this.onFinishedEvent = finish;
		this.currentTicket = ticket;
	}

	public bool IsRunning {
		get { return this.isRunning; }
	}

	/// <summary>
	/// Chooses the request by ticket type. A type outside these three cases sends nothing and never
	/// calls the finish callback.
	/// </summary>
	public void Run() {
		switch((TicketMaster.eTicketType)this.currentTicket.TicketType) {
		case TicketMaster.eTicketType.Stamina:
			this.OnRetryStamina();
			break;
		case TicketMaster.eTicketType.Box:
			this.OnRetryBox();
			break;
		case TicketMaster.eTicketType.Dungeon:
			this.OnRetryDungeon();
			break;
		}
	}

	/// <summary>
	/// Used as the cancel handler of every request, reporting false to the owner.
	/// </summary>
	private void Failed() {
		this.onFinishedEvent(false);
	}


	/// <summary>
	/// Each attempt builds a new post and ConnectionClient. The retry event points back to this
	/// method, so a retry repeats the whole request from scratch.
	/// </summary>
	private void OnRetryStamina() {
		StaminaRecoveryTicketPost post = new StaminaRecoveryTicketPost();

		ConnectionClient client = new ConnectionClient();
		client.OnRetryEvent = OnRetryStamina;
		client.OnSuccessEvent = OnSuccessStamina;
		client.OnCancelEvent = Failed;
		// The response goes to the client, which calls one of the success, retry or cancel
		// handlers set above.
		post.OnReceivedResponse = client.OnReceivedPostResult;
		client.WWWPost(post, post, true, 1f);
	}

	private void OnSuccessStamina(WWWReceivedBaseModel r) {
		StaminaRecoveryTicketReceived received = r as StaminaRecoveryTicketReceived;

		// Stamina and server time from the response are saved before the dialog. The finish
		// callback reports true only after OK is pressed.
		AbstractManager<PlayerManager>.GetInstance().PlayerModel.NowStamina = received.NowStamina;
		AbstractManager<PlayerManager>.GetInstance().PlayerModel.ServerTime = r.Header.servertime;
		AbstractManager<PlayerManager>.GetInstance().Save();
		
		DialogBuilder builder = new DialogBuilder();
		builder.SetMessage(AbstractManager<LocalizedTextManager>.GetInstance().GetText("STAMINA_HEAL_SUCCESS"));
		builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("OK_TEXT"), () => {
			this.onFinishedEvent(true);
		});
		AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
	}

	private void OnRetryBox() {
		ExpansionBoxTicketPost post = new ExpansionBoxTicketPost();
		ConnectionClient client = new ConnectionClient();
		client.OnRetryEvent = OnRetryBox;
		client.OnSuccessEvent = OnSuccessExpansionBox;
		client.OnCancelEvent = Failed;
		post.OnReceivedResponse = client.OnReceivedPostResult;
		client.WWWPost(post, post, true, 1f);
	}

	private void OnSuccessExpansionBox(WWWReceivedBaseModel r) {
		ExpansionBoxTicketReceived received = r as ExpansionBoxTicketReceived;

		// 更新
		AbstractManager<PlayerManager>.GetInstance().PlayerModel.BoxLimit = received.BoxLimit;
		AbstractManager<PlayerManager>.GetInstance().Save();
		
		LocalizedTextManager manager = AbstractManager<LocalizedTextManager>.GetInstance();
		
		DialogBuilder builder = new DialogBuilder();
		builder.SetMessage(manager.GetText("EXPAND_BOX_SUCCESS"));
		builder.SetPositiveButton(manager.GetText("OK_TEXT"), () => {
			this.onFinishedEvent(true);
		});
		AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
	}

	private void OnRetryDungeon() {
		OpenTicketDungeonPost post = new OpenTicketDungeonPost();
		ConnectionClient client = new ConnectionClient();
		// Only the dungeon request carries the ticket's Id; the other two posts are sent without
		// it.
		post.SetTicketMastersId(currentTicket.Id);
		client.OnRetryEvent = OnRetryDungeon;
		client.OnSuccessEvent = OnSuccessDungeon;
		client.OnCancelEvent = Failed;
		post.OnReceivedResponseEvent = client.OnReceivedPostResult;
		client.WWWPost(post, post, true, 1f);
	}

	private void OnSuccessDungeon(WWWReceivedBaseModel r) {
		OpenTicketDungeonReceived received = r as OpenTicketDungeonReceived;
		
		LocalizedTextManager manager = AbstractManager<LocalizedTextManager>.GetInstance();
		
		DialogBuilder builder = new DialogBuilder();
		builder.SetMessage(manager.GetText("DUNGEON_TICKET_SUCCESS"));
		builder.SetPositiveButton(manager.GetText("OK_TEXT"), () => {
			// As with the other ticket types, success is reported only after the player presses
			// OK.
			this.onFinishedEvent(true);
		});
		AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);

	}
}
