/*
 * Runs the screen that restores stamina, paid with one stamina ticket or with stones. Show calls
 * UpdateMessageText, which uses CheckCanUseTicket to set useTicket when the player holds any
 * Stamina ticket and to load the first one into the ticket window. That flag picks the message,
 * the request Retry sends and the response type Success reads. The positive button refuses when
 * stamina can't be restored and, in stone mode, when fewer than 15 stones are held. Success writes
 * the returned stamina and server time (plus stones when paying with stones), saves, and closes
 * the screen after the dialog.
 */
using System.Collections.Generic;
using UnityEngine;

public class PurchaseHealStaminaController : UIConnectionViewController
{
	[SerializeField] private tk2dButtonPhysics2D positiveButton;

	[SerializeField] private tk2dButtonPhysics2D negativeButton;

	[SerializeField] private tk2dTextMesh msg;

	[SerializeField] private UISubViewPrefab ticketWindowSubview;

	private TicketWindowController	ticketWindow;
	/// <summary>
	/// Only CheckCanUseTicket writes this flag; Retry, Success and OnPositiveButton read it, so it
	/// holds the state from the last Show.
	/// </summary>
	private bool	useTicket = false;


	//--------------------------------------------------------------------------
	protected override void Awake()
	{
		base.Awake();

		this.positiveButton.ButtonPressedEvent += this.OnPositiveButton;
		this.negativeButton.ButtonPressedEvent += this.OnNegativeButton;

		this.ticketWindow = this.ticketWindowSubview.Instance.GetComponent<TicketWindowController>();
		// The ticket window stays hidden until UpdateMessageText finds a usable ticket.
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
		// The ticket and stone requests name their response hook differently, so each branch
		// assigns OnReceivedPostResult itself.
		if (this.useTicket)
		{
			StaminaRecoveryTicketPost	post = new StaminaRecoveryTicketPost();
			post.OnReceivedResponse = this.OnReceivedPostResult;
			this.WWWPost(post, post);
		}
		else
		{
			StaminaRecoveryPost	post = new StaminaRecoveryPost();
			post.OnReceivedResponseEvent = this.OnReceivedPostResult;
			this.WWWPost(post, post);
		}
	}

	//--------------------------------------------------------------------------
	protected override void Cancel()
	{
	}

	//--------
	protected override void Success(WWWReceivedBaseModel received)
	{
		if(this.useTicket)
		{
			// The cast follows the same useTicket value Retry used; if the flag changed in
			// between, the as-cast would give null.
			StaminaRecoveryTicketReceived	p_received = received as StaminaRecoveryTicketReceived;

			AbstractManager<PlayerManager>.GetInstance().PlayerModel.NowStamina = p_received.NowStamina;
			// The server time from the response header is stored along with the new stamina value.
			AbstractManager<PlayerManager>.GetInstance().PlayerModel.ServerTime = received.Header.servertime;
			// Takes one ticket off the local count and clears the window's reference; the screen
			// is popped afterwards, so the next Show reselects a ticket.
			ticketWindow.CurrentTicket.UseTicket(1);
			ticketWindow.Reset();
		}
		else
		{
			StaminaRecoveryReceived	p_received = received as StaminaRecoveryReceived;

			//ストーン消費
			AbstractManager<PlayerManager>.GetInstance().PlayerModel.Jewel = p_received.StoneNum;
			AbstractManager<PlayerManager>.GetInstance().PlayerModel.NowStamina = p_received.NowStamina;
			AbstractManager<PlayerManager>.GetInstance().PlayerModel.ServerTime = received.Header.servertime;
		}

		// Saving after the PlayerModel writes keeps the stored data in step with the server's
		// values.
		AbstractManager<PlayerManager>.GetInstance().Save();

		//ダイアログ表示
		DialogBuilder	builder = new DialogBuilder();

		builder.SetMessage( AbstractManager<LocalizedTextManager>.GetInstance().GetText("STAMINA_HEAL_SUCCESS") );
		// Unlike box expansion, pressing OK pops this view, so the labels aren't refreshed here.
		builder.SetPositiveButton( LocalizedTextManager.GetLocalizedText("OK_TEXT"), () => { this.navigationController.Pop(); } );

		AbstractManager<DialogManager>.GetInstance().ShowDialog( builder );
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// ボタンを押したとき
	/// </summary>
	private void OnPositiveButton(tk2dButtonPhysics2D button)
	{
		// The full-stamina check comes first; the stone check below applies only in stone mode, so
		// holding a ticket skips it even at 0 stones.
		if ( AbstractManager<PlayerManager>.GetInstance().PlayerModel.CanStaminaRecovery == false )
		{
			//MAXなのでスタミナは回復できない
			DialogBuilder	builder = new DialogBuilder();

			builder.SetMessage( LocalizedTextManager.GetLocalizedText("ALREADY_STAMINA_MAX") );
			builder.SetPositiveButton( LocalizedTextManager.GetLocalizedText("OK_TEXT"), null );

			AbstractManager<DialogManager>.GetInstance().ShowDialog( builder );
		}
		else if(this.useTicket == false && AbstractManager<PlayerManager>.GetInstance().PlayerModel.Jewel < 15)
		{
			//ストーン足りない
			DialogBuilder	builder = new DialogBuilder();

			builder.SetMessage( LocalizedTextManager.GetLocalizedText("TO_SHOP") );
			// Accepting the shop prompt pops this view.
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
		// The flag is cleared first so that an empty ticket list means stone mode.
		this.useTicket = false;

		List<UserTicket>	ticketList = AbstractManager<PlayerManager>.GetInstance().GetHasTickets( TicketMaster.eTicketType.Stamina );

		if ( 0 < ticketList.Count )
		{
			this.useTicket = true;
			// Only the first ticket in the returned list is displayed and later spent.
			ticketWindow.SetTicket( ticketList[0] );
		}

		return this.useTicket;
	}

	//--------------------------------------------------------------------------
	private void	UpdateMessageText()
	{
		// This local variable shadows the field, but CheckCanUseTicket has already written the
		// same value to the field.
		bool	useTicket = CheckCanUseTicket();

		if ( useTicket )
		{
			// The ticket message is formatted with 1, the number of tickets spent per restore.
			this.msg.text = string.Format( LocalizedTextManager.GetLocalizedText("SHOP_STAMINA_TICKET_MSG"), 1 );

			this.ticketWindow.gameObject.SetActive( true );
		}
		else
		{
			// The stone price shown is StaminaRecoveryPoint from the client constant master.
			this.msg.text = string.Format( LocalizedTextManager.GetLocalizedText("SHOP_STAMINA_MSG"), AbstractManager<PlayerManager>.GetInstance().OtherMasters.ClientConstantMasters.StaminaRecoveryPoint );

			this.ticketWindow.gameObject.SetActive( false );
		}
	}


	//--------------------------------------------------------------------------
	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show(finishedEvent, hashTag);

		// Mode and message are recomputed on each Show, then showing finishes at once.
		UpdateMessageText();

		ShowFinish();
	}


	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		base.Hide(finishedEvent, hashTag);

		HideFinish();
	}
}
