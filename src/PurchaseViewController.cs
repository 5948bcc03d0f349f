/*
 * Runs the purchase tab, which hosts four sub-screens on a navigation controller. Awake fetches
 * each sub-screen's controller, routes the top menu's button callback to
 * OnPressedTopCategoryButton and gives every sub-screen the same navigation controller. A category
 * tag pushes the matching screen. The first Show sets the top menu as root; later Shows re-show
 * whichever screen is active. Hide hides the active screen, then finishes and deactivates this
 * object.
 */
using UnityEngine;

public class PurchaseViewController : UITabViewController
{
	[SerializeField]
	private UISubViewPrefab	purchaseTopView;
	[SerializeField]
	private UISubViewPrefab	purchaseShopView;
	[SerializeField]
	private UISubViewPrefab	expansionBoxView;
	[SerializeField]
	private UISubViewPrefab	staminaRecoveryView;

	private PurchaseListController			purchaseTopViewController;
	private PurchaseExpansionBoxController	expansionViewController;
	private PurchaseHealStaminaController	recoveryStaminaViewController;
	private PurchaseShopController			purchaseShopViewController;


	//--------------------------------------------------------------------------
	protected override void Awake()
	{
		base.Awake();

		this.purchaseTopViewController = this.purchaseTopView.Instance.GetComponent<PurchaseListController>();
		this.expansionViewController = this.expansionBoxView.Instance.GetComponent<PurchaseExpansionBoxController>();
		this.recoveryStaminaViewController = this.staminaRecoveryView.Instance.GetComponent<PurchaseHealStaminaController>();
		this.purchaseShopViewController = this.purchaseShopView.Instance.GetComponent<PurchaseShopController>();
		
		// The top menu's category tags arrive here and pick which sub-screen is pushed.
		this.purchaseTopViewController.OnPressedButton = this.OnPressedTopCategoryButton;

		this.purchaseTopViewController.SetNavigationController( this.navigationController );
		this.expansionViewController.SetNavigationController( this.navigationController );
		this.recoveryStaminaViewController.SetNavigationController( this.navigationController );
		this.purchaseShopViewController.SetNavigationController( this.navigationController );
	}

	//--------------------------------------------------------------------------
	protected override void Start()
	{
		// The top menu gets the navigation controller again in Start, just before base.Start runs.
		this.purchaseTopViewController.SetNavigationController( this.navigationController );

		base.Start();
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// 購入トップのカテゴリボタンのコールバック
	/// </summary>
	/// <param name="tag">Tag.</param>
	private void OnPressedTopCategoryButton(PurchaseListController.ePurchaseListTag tag)
	{
		// The decide sound plays for any tag, including one no case handles.
		AbstractManager<SoundManager>.GetInstance().PlayDecide();
		switch(tag)
		{
		case PurchaseListController.ePurchaseListTag.Purchase:
			//購入する
			this.navigationController.Push(this.purchaseShopViewController);
			break;
		case PurchaseListController.ePurchaseListTag.RecoveryStamina:
			//スタミナ回復?
			this.navigationController.Push(this.recoveryStaminaViewController);
			break;
		case PurchaseListController.ePurchaseListTag.ExpansionBox:
			//ボックス拡張?
			this.navigationController.Push(this.expansionViewController);
			break;
		}
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// 表示処理
	/// </summary>
	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show(finishedEvent, hashTag);

		//Push済みの場合はアクティブな画面を表示する
		if(this.navigationController.ActiveViewController == null)
		{
			// Nothing has been pushed yet, so the top menu becomes the root screen.
			this.navigationController.SetRoot(this.purchaseTopViewController, true);
		}
		else
		{
			// On later visits, the active screen is shown again with the same callback and hashTag
			// this tab received.
			this.navigationController.ActiveViewController.Show(finishedEvent, hashTag);
		}

	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// Showの処理
	/// </summary>
	protected override void ShowUpdate(float deltaTime)
	{
		// 表示完了
		this.ShowFinish();
	}


	//--------------------------------------------------------------------------
	/// <summary>
	/// 非表示処理
	/// </summary>
	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		base.Hide(finishedEvent, hashTag);

		// This requires an active screen, which Show guarantees by setting the root on the first
		// visit.
		this.navigationController.ActiveViewController.Hide
		(
			()=>
			{
				//非表示完了
				this.HideFinish();

				//非表示にしておく
				this.gameObject.SetActive(false);
			}
		);
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// Hide時の処理
	/// </summary>
	protected override void HideUpdate(float deltaTime)
	{
	}
}
