using System;

/// <summary>
/// レビュー依頼.
/// Asks the player to review the app. On yes it tells the server the app was reviewed and opens the
/// store's review page; either way the finish event is then called with -1 (no notice to jump to).
/// </summary>
public class UserReviewClient
{
	/// <summary>
	/// 完了時のイベント. The argument is the id of the notice to jump to.
	/// </summary>
	private Action<int> onFinishedEvent;

	public UserReviewClient(Action<int> finish)
	{
		this.onFinishedEvent = finish;
	}

	public void Run()
	{
		DialogBuilder builder = new DialogBuilder();
		builder.SetMessage(LocalizedTextManager.GetLocalizedText("USER_REVIEW_MESSAGE"));
		builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), this.OnRetryReviewed);
		builder.SetNegativeButton(LocalizedTextManager.GetLocalizedText("NEGATIVE_TEXT"), this.Finish);
		AbstractManager<DialogManager>.GetInstance().ShowDialog(builder);
	}

	private void OnRetryReviewed()
	{
		UserReviewedAppPost post = new UserReviewedAppPost();
		ConnectionClient client = new ConnectionClient();
		client.OnRetryEvent = this.OnRetryReviewed;
		client.OnSuccessEvent = this.OnSuccessReviewed;
		client.OnCancelEvent = this.Finish;
		post.OnReceivedResponse = client.OnReceivedPostResult;
		client.WWWPost(post, post);
	}

	private void OnSuccessReviewed(WWWReceivedBaseModel received)
	{
		AbstractManager<ApplicationManager>.GetInstance().ShowReviewPage();
		this.Finish();
	}

	private void Finish()
	{
		if (this.onFinishedEvent != null)
		{
			this.onFinishedEvent(-1);
		}
	}
}
