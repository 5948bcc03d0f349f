/*
 * Issues a transfer code so the account can be moved elsewhere. Pressing yes asks for
 * confirmation, and confirming calls Retry, which posts an EmitTransferCodePost. On success, the
 * player model is marked locked with the current game time and the code, then saved. A dialog then
 * shows the user's id from GameDefines.GetFakeId together with the code, and OK sends the game
 * back to the Boot scene. Pressing no pops the screen.
 */
using UnityEngine;


/// <summary>
/// ユーザ引継ぎコントローラー.
/// </summary>
public class TransferViewController : UIConnectionViewController {
	/// <summary>
	/// はいボタン.
	/// </summary>
	[SerializeField]
	private tk2dButtonPhysics2D	positiveButton;
	/// <summary>
	/// いいえボタン.
	/// </summary>
	[SerializeField]
	private tk2dButtonPhysics2D	negativeButton;

	protected override void Awake () {
		base.Awake ();

		positiveButton.ButtonPressedEvent += this.OnPressedPositive;
		negativeButton.ButtonPressedEvent += this.OnPressedNegative;
	}

	/// <summary>
	/// はいを押下した際の処理.
	/// </summary>
	/// <param name="button">ボタン.</param>
	private void OnPressedPositive(tk2dButtonPhysics2D button) {
		DialogBuilder builder = new DialogBuilder();
		builder.SetMessage(LocalizedTextManager.GetLocalizedText("TRANSFER_CHECK_DIALOG"));
		// The request is sent only from this confirm button; the negative button just closes the
		// dialog.
		builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), () => {
			this.Retry();
		});
		builder.SetNegativeButton(LocalizedTextManager.GetLocalizedText("NEGATIVE_TEXT"), null);

		AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
	}
	/// <summary>
	/// いいえを押下した際の処理.
	/// </summary>
	/// <param name="button">ボタン.</param>
	private void OnPressedNegative(tk2dButtonPhysics2D button) {
		this.navigationController.Pop();
	}

	/// <summary>
	/// 引き継ぎコードを取得する.
	/// </summary>
	protected override void Retry() {
		EmitTransferCodePost post = new EmitTransferCodePost ();
		
		post.OnReceivedResponseEvent = OnReceivedPostResult;
		
		base.WWWPost (post, post);
	}
	/// <summary>
	/// 引き継ぎコード取得を取得失敗した際の処理.
	/// </summary>
	protected override void Cancel() {
	}
	/// <summary>
	/// 引き継ぎコードの取得に成功した初の処理.
	/// </summary>
	/// <param name="received">Received.</param>
	protected override void Success(WWWReceivedBaseModel received) {
		EmitTransferCodeReceived transfer = received as EmitTransferCodeReceived;
		string code = transfer.EmitCode;

		// The lock flag, lock time and code are saved before the dialog appears, so they are
		// stored even if OK is never pressed.
		AbstractManager<PlayerManager>.GetInstance().PlayerModel.IsLock = true;
		AbstractManager<PlayerManager>.GetInstance().PlayerModel.LockDate = AbstractManager<PlayerManager>.GetInstance().PlayerModel.GameTimeFromUnixTime;
		AbstractManager<PlayerManager>.GetInstance().PlayerModel.TransferCode = code;
		AbstractManager<PlayerManager>.GetInstance().Save();

		DialogBuilder builder = new DialogBuilder();
		// The format arguments are the id from GetFakeId first and the transfer code second.
		builder.SetMessage(string.Format(LocalizedTextManager.GetLocalizedText("TRANSFER_DATA"), GameDefines.GetFakeId(AbstractManager<PlayerManager>.GetInstance().UserData.UID), code));
		builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("OK_TEXT"), () => {
			// OK switches to the Boot scene rather than returning to the previous screen.
			AbstractManager<SceneManager>.GetInstance().ChangeScene(SceneManager.eSceneType.Boot);
		});

		AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
	}

	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0) {
		base.Show(finishedEvent, hashTag);
		this.ShowFinish();
	}
	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0) {
		base.Hide(finishedEvent, hashTag);
		this.HideFinish();
	}
}
