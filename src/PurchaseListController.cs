/*
 * Runs the purchase top menu, which offers the stone shop, stamina restore and box expansion. The
 * stamina and box buttons pass their tag straight to OnPressedButton. The shop button first
 * fetches the monthly paid amount, then opens the age check view; the tier chosen there is checked
 * against a monthly cap before the Purchase tag is raised. Show schedules the menu cells for
 * display and, when a store campaign is active, loads its banner as a tappable sprite. Hide waits
 * for the age check view to close if it is open, cancels banner loading and then finishes.
 */
using System.Collections.Generic;
using UnityEngine;

public class PurchaseListController : UIConnectionViewController
{
	public enum ePurchaseListTag
	{
		Purchase,
		RecoveryStamina,
		ExpansionBox,
	}

	/// <summary>
	/// Scale factor applied to the loaded banner sprite in OnLoadBannerSprite.
	/// </summary>
	private const float BannerMagnification = 1.15f;

	[SerializeField] private tk2dButtonPhysics2D toShopButton;

	[SerializeField] private tk2dButtonPhysics2D toExpansionBoxButton;

	[SerializeField] private tk2dButtonPhysics2D toRecoveryStaminaButton;

	[SerializeField]
	private UISubViewPrefab	ageCheckView;

	[SerializeField]
	private GameObject	bannerParent;

	/// <summary>
	/// It is invoked directly, with no null check, so the owner must assign it before any menu
	/// button is pressed.
	/// </summary>
	public System.Action<ePurchaseListTag> OnPressedButton;

	private CellScheduler scheduler;
	private List<UIScrollCellController> cells;

	private PurchaseAgeCheckViewController	purchaseAgeCheckView;

	private	BannerLoader	bannerLoader;


	//--------------------------------------------------------------------------
	protected override void Awake()
	{
		this.toShopButton.ButtonPressedEvent += this.OnPressedToShop;
		this.toExpansionBoxButton.ButtonPressedEvent += this.OnPressedToExpansionBox;
		this.toRecoveryStaminaButton.ButtonPressedEvent += this.OnPressedToRecoveryStamina;

		this.scheduler = base.gameObject.ReliableGetComponent<CellScheduler>();


		UIScrollCellController[]	cells = base.gameObject.GetComponentsInChildren<UIScrollCellController>();
		// The cells are collected once here, and every Show reschedules this same list.
		this.cells = new List<UIScrollCellController>(cells);

		purchaseAgeCheckView = ageCheckView.Instance.GetComponent<PurchaseAgeCheckViewController>();


		// The banner loader is added at runtime, so no BannerLoader has to be placed on the
		// object.
		bannerLoader = base.gameObject.AddComponent<BannerLoader>();

		base.Awake();
	}

	//--------------------------------------------------------------------------
	protected override void Start()
	{
		base.Start();
	}


	//--------
	private void OnPressedToShop(tk2dButtonPhysics2D button)
	{
		GetMonthlyPaidPost	post = new GetMonthlyPaidPost();
		post.OnReceivedResponseEvent = this.OnReceivedPostResult;
		this.WWWPost( post, post );
	}

	//--------
	protected override void Success(WWWReceivedBaseModel received)
	{
		GetMonthlyPaidReceived	p_received = received as GetMonthlyPaidReceived;
		int	monthlyPaiment = p_received.Payments;

		// The server's monthly total is stored so that OnSelectTier here and the shop's product
		// filter can both read it.
		AbstractManager<PlayerManager>.GetInstance().PlayerModel.PaidPerMonthly = monthlyPaiment;

		// 年齢確認画面を表示
		this.purchaseAgeCheckView.OnSelectTierEvent = this.OnSelectTier;
		// The tier handler is reassigned on every success, then the age check view is shown
		// without a completion callback.
		this.purchaseAgeCheckView.Show( null );
	}

	//--------
	protected override void Retry()
	{
		// Retrying sends the monthly paid request again; the null button is fine because
		// OnPressedToShop ignores its argument.
		this.OnPressedToShop( null );
	}

	//--------
	protected override void Cancel()
	{
	}

	//--------
	private void	OnSelectTier( GameDefines.eTier tier )
	{
		int		monthlyPaiment = AbstractManager<PlayerManager>.GetInstance().PlayerModel.PaidPerMonthly;

		AbstractManager<PlayerManager>.GetInstance().PlayerModel.UserTier = tier;

		// Caps are 5000 for Tier1 and 20000 for Tier2, reached at equality: a Tier1 user who has
		// paid 5000 is blocked, while one at 4999 goes on to the shop.
		if( tier == GameDefines.eTier.Tier1 && monthlyPaiment >= 5000 )
		{
			//tier1の対象で、金額が上限に達している。
			this.DontPurchase();
			return;
		}
		if( tier == GameDefines.eTier.Tier2 && monthlyPaiment >= 20000 )
		{
			//tier2の対象で、金額が上限に達している。
			this.DontPurchase();
			return;
		}

		// ショップ商品リストを表示
		OnPressedButton( ePurchaseListTag.Purchase );
	}


	private void DontPurchase()
	{
		DialogBuilder	builder = new DialogBuilder();
		// A fixed message is used here rather than a LocalizedTextManager key.
		builder.SetMessage("あなたは既に<br>今月課金できる金額まで<br>課金しています<br>現在は課金できません。<br><br>※課金金額制限は<br>来月の1日にリセットされます");
		builder.SetPositiveButton("OK", null);
		AbstractManager<DialogManager>.GetInstance().ShowDialog( builder );
	}


	//--------------------------------------------------------------------------
	/// <summary>
	/// ボックス拡張ボタン
	/// </summary>
	private void OnPressedToExpansionBox(tk2dButtonPhysics2D button)
	{
		OnPressedButton( ePurchaseListTag.ExpansionBox );
	}

	/// <summary>
	/// スタミナ回復ボタン
	/// </summary>
	private void OnPressedToRecoveryStamina(tk2dButtonPhysics2D button)
	{
		OnPressedButton( ePurchaseListTag.RecoveryStamina );
	}

	//--------------------------------------------------------------------------
	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show(finishedEvent, hashTag);

		// Starts the cell display, which ShowUpdate then polls until it completes.
		this.scheduler.Scheduling(this.cells);


		//キャンペーン(バナー)関連
		StoreCampaignMaster	storeCampaignMaster = AbstractManager<PlayerManager>.GetInstance().OtherMasters.GetActiveStoreCampaign( AbstractManager<PlayerManager>.GetInstance().PlayerModel.UserCreated );
		// The banner is loaded only when the master returns a campaign for the player's
		// UserCreated value.
		if( storeCampaignMaster != null )
		{
			//スプライトのロード
			StartCoroutine
			(
				bannerLoader.Load
				(
					storeCampaignMaster.BannerUrl, 625, 200,
					this.OnLoadBannerSprite,
					0.5f, 0.5f
				)
			);
		}
	}


	private void	OnLoadBannerSprite(tk2dSprite sprite)
	{
		//ペアレントを変更する
		sprite.gameObject.layer = this.bannerParent.gameObject.layer;
		// The layer is copied before reparenting so the sprite renders with the banner parent's
		// camera layer.
		sprite.gameObject.AdoptedChild( this.bannerParent.gameObject );

		//ボタン処理の追加
		tk2dButtonPhysics2D	button = sprite.gameObject.AddComponent<tk2dButtonPhysics2D>();
		// Adds a physics button to the banner so that tapping it opens the Store tab.
		button.ButtonPressedEvent += this.OnPressedBanner;

		//見た目の補正
		sprite.scale = new Vector3( BannerMagnification, BannerMagnification );
	}


	//------
	private void	OnPressedBanner(tk2dButtonPhysics2D button)
	{
		// ストア画面に遷移する
		AbstractManager<TitleManager>.GetInstance().MainTabController.Select( (int) eTitleMainTabID.Store );
	}


	//--------------------------------------------------------------------------
	/// <summary>
	/// 更新処理
	/// </summary>
	protected override void ShowUpdate(float deltaTime)
	{
		// 表示完了
		if(this.scheduler.UpdateCells(true))
		{
			// Showing is reported as finished only once UpdateCells(true) returns true, that is,
			// after every scheduled cell has been processed.
			this.ShowFinish();
		}
	}


	//--------------------------------------------------------------------------
	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		base.Hide(finishedEvent, hashTag);

		// If the age check view is still open, it is hidden first, and banner cleanup and
		// HideFinish wait for its callback.
		if( this.purchaseAgeCheckView.gameObject.activeInHierarchy == true )
		{
			this.purchaseAgeCheckView.Hide( ()=>
			{
				//BGのロードをキャンセルする
				this.ClearBanner();

				this.HideFinish();
			});
		}
		else
		{
			//BGのロードをキャンセルする
			this.ClearBanner();

			this.HideFinish();
		}
	}


	//--
	private void	ClearBanner()
	{
		//BGのロードをキャンセルする
		base.StopAllCoroutines();
		// StopAllCoroutines ends every coroutine on this component, including the banner Load
		// started in Show, before the loader's data is cleared.
		if( bannerLoader != null )
		{
			bannerLoader.ClearLoadData();
		}
	}
}
