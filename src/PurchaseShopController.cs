/*
 * Runs the stone shop screen, which lists purchasable stone products and starts a purchase when a
 * cell is tapped. Show calls Retry, which requests the product list; Success registers each
 * product ID with PurchaseManager and starts the ShowPurchaseList coroutine. That coroutine drops
 * products above the user's remaining monthly allowance for their tier, builds pooled cells and
 * finishes showing once the scheduler is done. A tap sets isRequest and hands the product to
 * purchaseConnectionView; FinishedPurchase clears the flag and reports the outcome through
 * OnPurchaseFinishedEvent. Hide returns the cells to pool 8 and empties the scroll view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PurchaseShopController : UIConnectionViewController
{
	/// <summary>
	/// インスペクタ項目
	/// </summary>
	[SerializeField] private GameObject purchaseItemPrefab;

	[SerializeField] private CellScheduler	scheduler;

	[SerializeField] private UIScrollViewController	scrollView;  // スクロールビュー

	[SerializeField] private PurchaseConnectionViewController purchaseConnectionView;  // 購入通信コントローラ

	[SerializeField] private tk2dButtonPhysics2D backButton;  // 戻るボタン

	/// <summary>
	/// Receives true or false from FinishedPurchase, both for purchase results and for back or
	/// cancel, which report false.
	/// </summary>
	public System.Action<bool>	OnPurchaseFinishedEvent = null;


	private List<UIScrollCellController>		cellList;
	private GetStoneListReceived				stoneList;

	/// <summary>
	/// While this is true, cell taps and the back button are ignored; only FinishedPurchase clears
	/// it.
	/// </summary>
	private bool	isRequest = false;


	//--------------------------------------------------------------------------
	/// <summary>
	/// 初期化処理
	/// </summary>
	protected override void Awake()
	{
		this.cellList = new List<UIScrollCellController>();
		this.scrollView.OnUpCellHandler = this.OnUpCell;
		if(this.backButton != null)
		{
			this.backButton.ButtonPressedEvent += this.OnPressedBack;
		}

		base.Awake();
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// 開始処理
	/// </summary>
	protected override void Start()
	{
		// Pool key 8 must match the key used in GetPoolingObject in ShowPurchaseList and
		// ReturnPoolingObject in Hide.
		AbstractManager<PoolManager>.GetInstance().AddPool(8, this.purchaseItemPrefab, 5);

		base.Start();
	}


	//--------
	private void	OnDestroy()
	{
		// The handler is dropped and the back button is unsubscribed so neither keeps calling into
		// a destroyed view.
		this.OnPurchaseFinishedEvent = null;

		if(this.backButton != null)
		{
			this.backButton.ButtonPressedEvent -= this.OnPressedBack;
		}
	}


	//--------------------------------------------------------------------------
	/// <summary>
	/// タブ表示処理
	/// </summary>
	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show(finishedEvent, hashTag);

		//購入通信開始時にリトライよう
		this.Retry();
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// 通信リトライ処理
	/// </summary>
	protected override void Retry()
	{
		GetStoneListPost	post = new GetStoneListPost();
		post.OnReceivedResponseEvent = this.OnReceivedPostResult;
		this.WWWPost( post, post );
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// 通信キャンセル処理
	/// </summary>
	protected override void Cancel()
	{
		//NavigationControllerをPopする
		this.navigationController.Pop();
		// Cancelling the list request pops the shop and reports the purchase as not successful.
		this.FinishedPurchase(false);
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// 通信成功処理
	/// </summary>
	protected override void Success(WWWReceivedBaseModel received)
	{
		this.stoneList = received as GetStoneListReceived;

		// A response of the wrong type (null after the cast) or an empty product list shows a
		// dialog and returns before ShowPurchaseList starts.
		if(this.stoneList == null || this.stoneList.ProductList.Count == 0)
		{
			//商品がない
			//表示するものはない
			LocalizedTextManager	localizedText = AbstractManager<LocalizedTextManager>.GetInstance();

			DialogBuilder	builder = new DialogBuilder();

			builder.SetMessage( localizedText.GetText("PURCHASE_NO_STONE") );
			builder.SetPositiveButton( localizedText.GetText("OK_TEXT"), null );

			AbstractManager<DialogManager>.GetInstance().ShowDialog( builder );
			return;
		}

		//Manager経由で保持
		for(int i = 0; i < this.stoneList.ProductList.Count; i++)
		{
			GetStoneListReceived.Product	product = this.stoneList.ProductList[i];

			// Every listed product ID is given to PurchaseManager before any cell is built.
			AbstractManager<PurchaseManager>.GetInstance().AddProductID( product.ProductId );
		}

		StartCoroutine(this.ShowPurchaseList());
	}

	//--------------------------------------------------------------------
	/// <summary>
	/// スクロールビューのセルアップコールバック
	/// </summary>
	private void OnUpCell(UIScrollCellController cell)
	{
		//通信中は、セルを選択しても反応しないようにする
		if(this.isRequest == true) return;

		//通信中は、何もできないようにする
		this.isRequest = true;
		PurchaseCellController	purchaseCell = cell as PurchaseCellController;
		// The callback is assigned before each request so the result comes back to
		// FinishedPurchase, which releases isRequest.
		this.purchaseConnectionView.OnFinishedPurcahseEvent = this.FinishedPurchase;
		// The tapped cell is cast to PurchaseCellController; every cell added in ShowPurchaseList
		// is of that type.
		this.purchaseConnectionView.Request(purchaseCell.Product);
	}

	//--------------------------------------------------------------------
	/// <summary>
	/// 戻るボタンのコールバック
	/// </summary>
	private void OnPressedBack(tk2dButtonPhysics2D button)
	{
		if(this.isRequest == true) return;

		this.FinishedPurchase(false);
	}

	//--------------------------------------------------------------------
	/// <summary>
	/// 購入完了先
	/// </summary>
	private void FinishedPurchase(bool isSuccess)
	{
		this.isRequest = false;
		if(this.OnPurchaseFinishedEvent != null)
		{
			this.OnPurchaseFinishedEvent(isSuccess);
		}
	}

	//--------------------------------------------------------------------
	/// <summary>
	/// 表示コルーチン
	/// </summary>
	private IEnumerator ShowPurchaseList()
	{
		// リストクリア
		this.cellList.Clear();

		// Users who are neither Tier1 nor Tier2 keep int.MaxValue, so no product is filtered out
		// for them; for example, a Tier1 user who has paid 3200 gets 1800, which hides a 2000
		// product but keeps an 1800 one.
		int monthlyMax = int.MaxValue;
		// Tier1ユーザーであれば
		if( AbstractManager<PlayerManager>.GetInstance().PlayerModel.UserTier == GameDefines.eTier.Tier1 )
		{
			// 月5000円までしか課金してはいけない
			monthlyMax = 5000 - AbstractManager<PlayerManager>.GetInstance().PlayerModel.PaidPerMonthly;
		}
		// Tier2ユーザーであれば
		if( AbstractManager<PlayerManager>.GetInstance().PlayerModel.UserTier == GameDefines.eTier.Tier2 )
		{
			// 月20000円までしか課金してはいけない
			monthlyMax = 20000 - AbstractManager<PlayerManager>.GetInstance().PlayerModel.PaidPerMonthly;
		}


		// 商品の分だけセルを作成
		for( int i = 0; i < this.stoneList.ProductList.Count; ++i )
		{
			GetStoneListReceived.Product	product = this.stoneList.ProductList[i];
			
			// 課金しすぎている場合は、表示しない
			if( monthlyMax < product.Price )
			{
				// Hidden products get no cell, so the list can end up empty even though
				// ProductList is not.
				continue;
			}

			// Takes a cell from pool 8, which Start registered with purchaseItemPrefab.
			GameObject obj = AbstractManager<PoolManager>.GetInstance().GetPoolingObject( 8 );

			PurchaseCellController cell = obj.GetComponent<PurchaseCellController>();
			cell.SetProduct( product );

			this.cellList.Add(cell);
			this.scrollView.AddCell(cell);

			obj.SetActive(false);  // スクロールビュー内で一度表示状態にしておくため、ここでは非表示に
		}

		// Waits one frame after adding the cells before scheduling their display.
		yield return 0;

		//表示開始
		this.scheduler.Scheduling( this.cellList );

		//全て表示終わるのを待つ
		while(true)
		{
			// Polls the scheduler once per frame until it reports that every cell is done.
			if(this.scheduler.UpdateCells(true)) break;
			yield return 0;
		}

		yield return 0;

		// Showing finishes one frame after the scheduler completes.
		this.ShowFinish();
	}


	//--------------------------------------------------------------------------
	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		base.Hide(finishedEvent, hashTag);

		// Each cell goes back to pool 8 before the list and the scroll view are cleared, so later
		// shows reuse the same objects.
		foreach(UIScrollCellController cell in this.cellList)
		{
			AbstractManager<PoolManager>.GetInstance().ReturnPoolingObject(8, cell.gameObject);
		}
		this.cellList.Clear();
		this.scrollView.RemoveAll();

		this.HideFinish();
	}
}
