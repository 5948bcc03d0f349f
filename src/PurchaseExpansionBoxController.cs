/*
 * Runs the screen that raises the player's box capacity, paid with one box ticket or with stones.
 * Show calls UpdateText, and UpdateText calls CheckCanUseTicket, which sets useTicket whenever the
 * player holds any Box ticket and loads the first one into the ticket window. That flag then picks
 * the message, the request that Retry sends and the response type that Success reads. The positive
 * button checks the expansion limit and the stone balance before calling Retry. Success copies the
 * server's values into PlayerModel, saves, refreshes the labels and shows a confirmation dialog.
 */
using System.Collections.Generic;
using UnityEngine;

public class PurchaseExpansionBoxController : UIConnectionViewController
{
	[SerializeField] private tk2dButtonPhysics2D positiveButton;

	[SerializeField] private tk2dButtonPhysics2D negativeButton;

	[SerializeField] private tk2dTextMesh boxSizeText;

	[SerializeField] private tk2dTextMesh msg;

	[SerializeField] private UISubViewPrefab ticketWindowSubview;

	private TicketWindowController	ticketWindow;
	/// <summary>
	/// Only CheckCanUseTicket writes this flag, while Retry, Success and OnPositiveButton read it,
	/// so it reflects the ticket holdings as of the last UpdateText call.
	/// </summary>
	private bool	useTicket = false;


	//--------------------------------------------------------------------------
	protected override void Awake()
	{
		base.Awake();

		this.positiveButton.ButtonPressedEvent += this.OnPositiveButton;
		this.negativeButton.ButtonPressedEvent += this.OnNegativeButton;

		// The ticket window stays hidden until UpdateText finds a usable ticket.
		this.ticketWindow = this.ticketWindowSubview.Instance.GetComponent<TicketWindowController>();
		this.ticketWindow.gameObject.SetActive( false );
	}


	//--------------------------------------------------------------------------
	protected override void Start()
	{
		base.Start();
	}

	//--------------------------------------------------------------------------
	protected override void Retry()
	{
		// The two request types expose their response hook under different member names
		// (OnReceivedResponse and OnReceivedResponseEvent), so each branch wires
		// OnReceivedPostResult separately.
		if ( this.useTicket )
		{
			ExpansionBoxTicketPost	post = new ExpansionBoxTicketPost();
			post.OnReceivedResponse = this.OnReceivedPostResult;
			this.WWWPost( post, post );
		}
		else
		{
			ExpansionBoxPost	post = new ExpansionBoxPost();
			post.OnReceivedResponseEvent = this.OnReceivedPostResult;
			this.WWWPost( post, post );
		}
	}

	//--------------------------------------------------------------------------
	protected override void Cancel()
	{
	}

	//--------
	protected override void Success(WWWReceivedBaseModel received)
	{
		if ( this.useTicket )
		{
			// The cast follows the same flag Retry used, so useTicket must not change while a
			// request is pending; with the wrong type, the as-cast gives null.
			ExpansionBoxTicketReceived	p_received = received as ExpansionBoxTicketReceived;

			AbstractManager<PlayerManager>.GetInstance().PlayerModel.BoxLimit = p_received.BoxLimit;
			// Takes one ticket off the local count and drops the window's reference; UpdateText
			// below reselects a ticket if any are left.
			ticketWindow.CurrentTicket.UseTicket( 1 );
			ticketWindow.Reset();
		}
		else
		{
			ExpansionBoxReceived	p_received = received as ExpansionBoxReceived;

			//ストーン消費
			AbstractManager<PlayerManager>.GetInstance().PlayerModel.Jewel = p_received.StoneNum;
			// Both values come from the server's response and overwrite the local ones, so no
			// arithmetic is done on the client.
			AbstractManager<PlayerManager>.GetInstance().PlayerModel.BoxLimit = p_received.BoxLimit;
		}

		// Saving comes after the PlayerModel writes so the stored data includes the new limit.
		AbstractManager<PlayerManager>.GetInstance().Save();

		//ダイアログ表示
		LocalizedTextManager	localizedText = AbstractManager<LocalizedTextManager>.GetInstance();
		DialogBuilder	builder = new DialogBuilder();

		builder.SetMessage( localizedText.GetText("EXPAND_BOX_SUCCESS") );
		builder.SetPositiveButton( localizedText.GetText("OK_TEXT"), null );

		// This runs after BoxLimit is updated, so the size label shows the new value and the
		// ticket/stone mode is checked again; using the last ticket, for example, switches the
		// screen to the stone message.
		this.UpdateText();

		AbstractManager<DialogManager>.GetInstance().ShowDialog( builder );
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// ボタンを押したとき
	/// </summary>
	private void OnPositiveButton(tk2dButtonPhysics2D button)
	{
		// The limit is checked first, and the stone shortage is checked only when no ticket is in
		// use; a player with 10 stones and a ticket still proceeds.
		if ( AbstractManager<PlayerManager>.GetInstance().PlayerModel.CanExpansionBox == false )
		{
			//今以上のボックス拡張ができない
			DialogBuilder	builder = new DialogBuilder();

			builder.SetMessage( LocalizedTextManager.GetLocalizedText("DONT_EXPANSION_BOX") );
			builder.SetPositiveButton( LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), null );

			AbstractManager<DialogManager>.GetInstance().ShowDialog( builder );
		}
		else if ( this.useTicket == false && AbstractManager<PlayerManager>.GetInstance().PlayerModel.Jewel < 15 )
		{
			//ストーン足りない
			DialogBuilder	builder = new DialogBuilder();

			builder.SetMessage( LocalizedTextManager.GetLocalizedText("TO_SHOP") );
			// Accepting the shop prompt pops this view off the navigation stack.
			builder.SetPositiveButton( LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), () => { this.navigationController.Pop(); } );
			builder.SetNegativeButton( LocalizedTextManager.GetLocalizedText("NEGATIVE_TEXT"), null );

			AbstractManager<DialogManager>.GetInstance().ShowDialog( builder );
		}
		else
		{
			//成功
			AbstractManager<SoundManager>.GetInstance().PlayDecide();
			this.Retry();
		}
	}

	/// <summary>
	/// Negativeボタンを押したとき
	/// </summary>
	private void OnNegativeButton(tk2dButtonPhysics2D button)
	{
		AbstractManager<SoundManager>.GetInstance().PlayCancel();
		this.navigationController.Pop();
	}


	//--------------------------------------------------------------------------
	private bool	CheckCanUseTicket()
	{
		// The flag is cleared first, so an empty list leaves the screen in stone mode.
		this.useTicket = false;

		List<UserTicket>	ticketList = AbstractManager<PlayerManager>.GetInstance().GetHasTickets( TicketMaster.eTicketType.Box );

		if ( 0 < ticketList.Count )
		{
			this.useTicket = true;
			// Only the first ticket the manager returns is shown and spent.
			ticketWindow.SetTicket( ticketList[0] );
		}

		return this.useTicket;
	}


	//--------------------------------------------------------------------------
	private void	UpdateText()
	{
		this.CheckCanUseTicket();
		if ( this.useTicket )
		{
			// The ticket message is formatted with 1, the number of tickets one expansion uses.
			this.msg.text = string.Format( LocalizedTextManager.GetLocalizedText("SHOP_BOX_EXPANSION_TICKET_MSG"), 1 );

			this.ticketWindow.gameObject.SetActive( true );
		}
		else
		{
			// The stone price shown comes from the client constant master.
			int				price = AbstractManager<PlayerManager>.GetInstance().OtherMasters.ClientConstantMasters.BoxExpansionPoint;

			this.msg.text = string.Format( LocalizedTextManager.GetLocalizedText("SHOP_BOX_EXPANSION_MSG"), price );

			this.ticketWindow.gameObject.SetActive( false );
		}


		string	format = AbstractManager<LocalizedTextManager>.GetInstance().GetText("CURRENT_BOX_SIZE_TEXT");
		int		boxSize = AbstractManager<PlayerManager>.GetInstance().PlayerModel.BoxLimit;

		// Fills the current BoxLimit into the localized size format.
		this.boxSizeText.text = string.Format( format, boxSize );
	}


	//--------------------------------------------------------------------------
	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show(finishedEvent, hashTag);

		// Refreshing on every Show keeps the mode in step with tickets gained or used since the
		// last visit.
		UpdateText();

		// Finishes showing at once, with no per-frame update.
		ShowFinish();
	}

	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		base.Hide(finishedEvent, hashTag);

		HideFinish();
	}
}
