/*
 * Shows the player's paid and free stone totals, fetched from the server every time the screen is
 * shown. Show calls Retry, which posts a GetPurchaseHistoryPost. Success writes both totals with a
 * 個 suffix and only then finishes the show. Cancel pops the screen and finishes the show. The
 * message field is not set here.
 */
using UnityEngine;

/// <summary>
/// 購入結果コントローラー.
/// </summary>
public class PurchaseHistoryViewController : UIConnectionViewController {
	/// <summary>
	/// 課金していた所持石数.
	/// </summary>
	[SerializeField]
	private tk2dTextMesh	purchasedStoneText;
	/// <summary>
	/// 無課金時の所有石数.
	/// </summary>
	[SerializeField]
	private tk2dTextMesh	nonPurchasedStoneText;
	/// <summary>
	/// メッセージ.
	/// </summary>
	[SerializeField]
	private tk2dTextMesh	message;

	protected override void Start() {
		// If no navigation controller is assigned, it is looked up among the parents, so Cancel
		// has something to pop.
		if(null == navigationController) {
			navigationController = this.gameObject.GetComponentInParent<UINavigationController>();
		}

		base.Start();
	}

	/// <summary>
	/// 再度購入履歴を取得する.
	/// </summary>
	protected override void Retry () {
		GetPurchaseHistoryPost post = new GetPurchaseHistoryPost();
		post.OnReceivedResponseEvent = OnReceivedPostResult;

		this.WWWPost(post, post);
	}
	/// <summary>
	/// 購入履歴の取得に成功した際の処理.
	/// </summary>
	/// <param name="received">Received.</param>
	protected override void Success(WWWReceivedBaseModel received) {
		GetPurchaseHistoryReceived history = received as GetPurchaseHistoryReceived;

		// For example, a BuyTotal of 120 is shown as "120個".
		this.purchasedStoneText.text = string.Format("{0}個", history.BuyTotal);
		this.nonPurchasedStoneText.text = string.Format("{0}個", history.FreeTotal);
		
		this.ShowFinish();
	}
	/// <summary>
	/// 購入履歴の取得に失敗した際の処理.
	/// </summary>
	protected override void Cancel() {
		this.navigationController.Pop();
		// The show is finished after the pop as well, so the show sequence completes on failure
		// too.
		this.ShowFinish();
	}

	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0) {
		base.Show (finishedEvent, hashTag);
		this.Retry();
	}
	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0) {
		base.Hide(finishedEvent, hashTag);
		this.HideFinish();
	}
}
