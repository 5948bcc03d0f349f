/*
 * Shows one store campaign and runs its purchase flow. SetCampaign fills the texts, the link
 * button and the cell height, and Show then starts the banner load, so SetCampaign must run first.
 * Pressing the cell asks the server for this month's payments. Success opens the age-check view,
 * whose tier choice either shows a limit dialog or starts the purchase request. A cover collider
 * stays enabled until the purchase finishes.
 */
using System;
using UnityEngine;

public class CampaignViewController : UIViewController {

	[SerializeField]
	private GameObject bannerParent;

	[SerializeField]
	private tk2dTextMesh purchaseButtonText;

	[SerializeField]
	private tk2dTextMesh campaignTitle;

	[SerializeField]
	private tk2dTextMesh salePiriodText;

	[SerializeField]
	private tk2dTextMesh warningText;

	[SerializeField]
	private UIScrollViewController scrollView;

	[SerializeField]
	private UIScrollCellController cell;

	[SerializeField]
	private UISubViewPrefab ageChecKSubView;

	[SerializeField]
	private PurchaseConnectionViewController purchaseConnectionView;

	[SerializeField]
	private tk2dSlicedSprite baseSprite;

	[SerializeField]
	private tk2dButtonPhysics2D linkButton;

	[SerializeField]
	private BoxCollider2D cover;

	private BannerLoader bannerLoader;

	private const float BannerMagnification = 1.0f;

	private StoreCampaignMaster currentStoreCampaign;

	private Coroutine loadCoroutine = null;

	private PurchaseAgeCheckViewController purchaseAgeCheckView;

	private bool isRequest = false;

	private string linkUri = string.Empty;

	private const float BaseSpriteHeight = 520.0f;

	private const float OneLineHeight = 33.0f;


	protected override void Awake () {
		base.Awake ();

		// Added per instance; Show runs its Load as a coroutine on this component, so OnDisable
		// can stop it.
		bannerLoader = base.gameObject.AddComponent<BannerLoader> ();

		scrollView.AddCell (cell);

		// The single scroll cell acts as the purchase button: releasing it starts the monthly-paid
		// query.
		scrollView.OnUpCellHandler = OnPressedPurchaseButton;

		purchaseAgeCheckView = ageChecKSubView.Instance.GetComponent<PurchaseAgeCheckViewController> ();
	}

	void OnEnable() {
		// Subscribed here and removed in OnDisable, so enabling the view again doesn't stack
		// handlers.
		linkButton.ButtonPressedEvent += OnPressedLinkButton;
	}

	protected override void OnDisable() {
		base.OnDisable ();

		linkButton.ButtonPressedEvent -= OnPressedLinkButton;

		// Stops any banner load still running when the view is disabled, then clears the loader's
		// data.
		if (loadCoroutine != null) {
			StopCoroutine (loadCoroutine);
		}

		loadCoroutine = null;

		bannerLoader.ClearLoadData ();
	}

	private void OnPressedLinkButton(tk2dButtonPhysics2D button) {

		// Empty when the description had no url meta command; the button is hidden in that case.
		if (string.IsNullOrEmpty (linkUri)) {
			return;
		}

		Application.OpenURL (linkUri);
	}

	private void OnPressedPurchaseButton(UIScrollCellController cell) {

		this.OnRetryGetMonthlyPaid ();
	}

	public void SetCampaign(StoreCampaignMaster campaign) {

		string description = null;

		// Null campaign: default period and warning texts, a blank title, "---" on the button and
		// no link button.
		if (campaign == null) {

			salePiriodText.text = LocalizedTextManager.GetLocalizedText ("STORE_CAMPAIGN_SALE_DEFAULT_PERIOD");
			description = LocalizedTextManager.GetLocalizedText ("STORE_CAMPAIGN_SALE_DEFAULT_WARNING");
			campaignTitle.text = string.Empty; 

			purchaseButtonText.text = "---";

			linkButton.gameObject.SetActive (false);

		} else {

			campaignTitle.text = campaign.Title;

			DateTime openDate = AbstractManager<PlayerManager>.GetInstance ().OtherMasters.GetStoreCampaignOpenDateTime (campaign);
			DateTime closeDate = AbstractManager<PlayerManager>.GetInstance ().OtherMasters.GetStoreCampaignCloseDateTime (campaign);
		
			// Both dates use the same fixed pattern and fill the localized period template as its
			// first and second arguments.
			string openDateStr = openDate.ToString ("yyyy年MM月dd日 HH時mm分");
			string closeDateStr = closeDate.ToString ("yyyy年MM月dd日 HH時mm分");

			string salePeriod = string.Format (LocalizedTextManager.GetLocalizedText ("STORE_CAMPAIGN_SALE_PERIOD"), openDateStr, closeDateStr);

			salePiriodText.text = salePeriod;

			description = campaign.Description;

			purchaseButtonText.text = campaign.ButtonText;

			// description goes in by ref, so the warning text shows whatever the helper leaves in
			// it. The returned url decides whether the link button is visible.
			this.linkUri = MetaCommandHelper.GetMetaCommand (ref description, "url", "tag");
			if (string.IsNullOrEmpty (this.linkUri)) {
				this.linkButton.gameObject.SetActive (false);
			} else {
				this.linkButton.gameObject.SetActive (true);
			}
		}

		Vector2 baseSize = baseSprite.dimensions;
		// Counts "<br>" tags: each removal shortens the text by 4. "a<br>b<br>c" is 11 long and 3
		// without tags, so (11-3)/4 = 2.
		int loopCount = (description.Length - description.Replace ("<br>", string.Empty).Length) / 4;

		warningText.text = description;

		// Two line breaks give 520 + 2*33 = 586.
		baseSize.y = BaseSpriteHeight + loopCount * OneLineHeight;

		baseSprite.dimensions = baseSize;

		currentStoreCampaign = campaign;

		// The cell takes the sprite size scaled by 0.01, so a height of 586 becomes 5.86.
		cell.Size = new Vector2 (baseSize.x * 0.01f, baseSize.y * 0.01f);
	}

	public override void Show (FinishedShowDelegate finishedEvent, int hashTag = 0) {
		base.Show (finishedEvent, hashTag);

		if (currentStoreCampaign != null) {
			// Only runs when a campaign is set. The banner is requested at 625 by 200, and the
			// campaign's product id is registered with the purchase manager.
			loadCoroutine = StartCoroutine (bannerLoader.Load (currentStoreCampaign.BannerUrl, 625, 200, OnLoadSprite, 0.5f, 0.5f));

			AbstractManager<PurchaseManager>.GetInstance ().AddProductID (currentStoreCampaign.ProductId);
		}
	}

	private void OnLoadSprite(tk2dSprite sprite) {

		// The banner takes the parent's layer and is adopted under it at unit scale.
		sprite.gameObject.layer = bannerParent.layer;

		sprite.gameObject.AdoptedChild (bannerParent.gameObject);

		sprite.scale = new Vector3 (1.0f, 1.0f);
	}

	public override void Hide (FinishedHideDelegate finishedEvent, int hashTag = 0) {

		// Hide is ignored while isRequest is true.
		if (this.isRequest) {
			return;
		}

		base.Hide (finishedEvent, hashTag);
	}

	private void OnSelectTier(GameDefines.eTier tier) {

		int paidPerMonthly = AbstractManager<PlayerManager> .GetInstance ().PlayerModel.PaidPerMonthly;

		// The tier is stored before the limit check, so it is kept even when the purchase is
		// refused.
		AbstractManager<PlayerManager> .GetInstance ().PlayerModel.UserTier = tier;

		// 課金できない
		if ((tier == GameDefines.eTier.Tier1 && 5000 <= paidPerMonthly)||
			(tier == GameDefines.eTier.Tier2 && 20000 <= paidPerMonthly) ){

			this.DontPurchase ();

			return;
		}

		// Blocks input during the request; OnFinishedPurchase disables it again.
		cover.enabled = true;

		// Built from currentStoreCampaign, which must be set by this point.
		GetStoneListReceived.Product product = new GetStoneListReceived.Product (currentStoreCampaign.Title, 
			currentStoreCampaign.ProductId, 
			currentStoreCampaign.Price, 
			1, 
			1);

		// Assigned before Request so the result reaches OnFinishedPurchase.
		this.purchaseConnectionView.OnFinishedPurcahseEvent = this.OnFinishedPurchase;
		this.purchaseConnectionView.Request (product);
	}

	private void OnFinishedPurchase(bool isSuccess) {

		cover.enabled = false;

		// 課金成功
		if (isSuccess) {
			// After a successful purchase, main tab 0 is selected.
			AbstractManager<TitleManager> .GetInstance ().MainTabController.Select (0);
		}
		// キャンセル
		else {
			// 何もしない
		}
	}

	// 課金できない旨
	private void DontPurchase() {

		DialogBuilder builder = new DialogBuilder ();
		builder.SetMessage ("あなたは既に<br>今月課金できる金額まで<br>課金しています<br>現在は課金できません。<br><br>※課金金額制限は<br>来月の1日にリセットされます");
		builder.SetPositiveButton ("OK", null);
		AbstractManager<DialogManager>.GetInstance ().ShowDialog (builder);
	}

	// 現状課金の申請中ではないか問い合わせ
	private void OnRetryGetMonthlyPaid() {

		// Each attempt builds a new client and post. A retry re-enters this method, and the post's
		// response is routed through the client to Success or Cancel.
		ConnectionClient client = new ConnectionClient ();
		GetMonthlyPaidPost monthlyPaidPost = new GetMonthlyPaidPost ();
		monthlyPaidPost.OnReceivedResponseEvent = client.OnReceivedPostResult;

		client.OnCancelEvent = Cancel;
		client.OnSuccessEvent = Success;
		client.OnRetryEvent = OnRetryGetMonthlyPaid;
		client.WWWPost (monthlyPaidPost, monthlyPaidPost);
	}

	private void Success(WWWReceivedBaseModel received) {

		GetMonthlyPaidReceived monthlyPaidReceived = received as GetMonthlyPaidReceived;

		int paidPerMonthly = monthlyPaidReceived.Payments;

		// Stores the server's monthly total so the limit check in OnSelectTier uses the fresh
		// value. The age-check view then reports the chosen tier to OnSelectTier.
		AbstractManager<PlayerManager>.GetInstance ().PlayerModel.PaidPerMonthly = paidPerMonthly;

		this.purchaseAgeCheckView.OnSelectTierEvent = OnSelectTier;
		this.purchaseAgeCheckView.Show (null);
	}

	private void Cancel() {
	}
}
