/*
 * Replaces the local account with one identified by a numeric user id and a code, both typed into
 * a software keyboard. The two input buttons point one shared keyboard at different close
 * handlers. The positive button checks both fields and then calls Retry, which posts them. Success
 * stores the returned auth key and id, saves the player, reinitialises posting with those values
 * and closes the screen. Button handlers are added in OnEnable and removed in OnDisable, so
 * repeated activations do not stack them.
 */
using UnityEngine;

public class EmitViewController : UIConnectionViewController {

	[SerializeField]
	private tk2dButtonPhysics2D positiveButton;

	[SerializeField]
	private tk2dButtonPhysics2D negativeButton;

	[SerializeField]
	private tk2dButtonPhysics2D inputButton;

	[SerializeField]
	private tk2dButtonPhysics2D inputUserIdButton;
	
	[SerializeField]
	private tk2dTextMesh inputCodeText;

	[SerializeField]
	private AnimationPlayer animationPlayer;

	[SerializeField]
	private tk2dTextMesh inputUserIdText;

	/// <summary>
	/// Added in Awake and shared by both text fields.
	/// </summary>
	private SoftwareKeyboard keyborad;

	private int tempUserId;

	protected override void Awake() {
		base.Awake();
		keyborad = gameObject.AddComponent<SoftwareKeyboard>();
	}

	private void OnEnable() {
		positiveButton.ButtonPressedEvent += PositiveButton;
		negativeButton.ButtonPressedEvent += NegativeButton;
		inputButton.ButtonPressedEvent += InputButton;
		inputUserIdButton.ButtonPressedEvent += InputUserId;
	}
	
	protected override void OnDisable() {
		positiveButton.ButtonPressedEvent -= PositiveButton;
		negativeButton.ButtonPressedEvent -= NegativeButton;
		inputButton.ButtonPressedEvent -= InputButton;
		inputUserIdButton.ButtonPressedEvent -= InputUserId;

		base.OnDisable();
	}
	
	private void PositiveButton(tk2dButtonPhysics2D button) {
		// Both checks show the same localized message and return before any request is built. The
		// id must parse as an int, so an empty, non-numeric or out-of-range id stops here.
		if(string.IsNullOrEmpty(this.inputCodeText.text)) {
			var showDialog = new DialogBuilder();
			showDialog.SetMessage(LocalizedTextManager.GetLocalizedText("TRANSFER_CODE_NOTHING"));
			showDialog.SetPositiveButton("OK");
			AbstractManager<DialogManager>.GetInstance().ShowDialog(showDialog);
			return;
		}

		int userId = 0;
		if(!int.TryParse(this.inputUserIdText.text, out userId)) {
			var showDialog = new DialogBuilder();
			showDialog.SetMessage(LocalizedTextManager.GetLocalizedText("TRANSFER_CODE_NOTHING"));
			showDialog.SetPositiveButton("OK");
			AbstractManager<DialogManager>.GetInstance().ShowDialog(showDialog);
			return;
		}

		Retry();
	}
	
	private void NegativeButton(tk2dButtonPhysics2D button) {
		Hide(null);
	}

	private void InputButton(tk2dButtonPhysics2D button) {
		// The close handler is assigned, not added, so only the field whose button was pressed
		// last receives the keyboard's text.
		keyborad.OnClosedKeyboardEvent = OnInputCode;
		keyborad.Open(TouchScreenKeyboardType.ASCIICapable, string.Empty);
	}

	private void InputUserId(tk2dButtonPhysics2D button) {
		keyborad.OnClosedKeyboardEvent = OnInputUserId;
		keyborad.Open(TouchScreenKeyboardType.NumberPad, string.Empty);
	}

	private void OnInputCode(string text) {
		// An empty result leaves the previously entered text unchanged; the user id handler below
		// behaves the same way.
		if(!string.IsNullOrEmpty(text)) {
			this.inputCodeText.text = text;
		}
	}

	private void OnInputUserId(string text) {
		if(!string.IsNullOrEmpty(text)) {
			this.inputUserIdText.text = text;
		}
	}

	/// <summary>
	/// Rebuilds the whole request from the current field text every time it runs. The id is parsed
	/// again and converted with GameDefines.GetFriendId, and the code is sent as the user key.
	/// </summary>
	protected override void Retry() {
		var post = new TransferUserDataPost();
		int userId = 0;
		int.TryParse(this.inputUserIdText.text, out userId);
		post.SetUserId(GameDefines.GetFriendId(userId));
		post.SetUserKey(this.inputCodeText.text);
		post.OnReceivedResponseEvent = OnReceivedPostResult;

		dontCheckMasterVersion = true;
		WWWPost(post, post);
	}

	protected override void Cancel() {
	}

	protected override void Success(WWWReceivedBaseModel received) {
		GameTemporaryMaster.Delete();

		var receive = received as TransferUserDataReceived;
		// The returned auth key and user id go into UserData, are saved to ud.bin and are passed
		// to WWWPostBaseModel.Initialize.
		AbstractManager<PlayerManager>.GetInstance().UserData.AuthKey = receive.NewAuthKey;
		AbstractManager<PlayerManager>.GetInstance().UserData.UID = receive.UserId;
		SerializeHelper.Save<UserData>(AbstractManager<PlayerManager>.GetInstance().UserData, "ud.bin", true);

		// The player is unlocked and every tutorial flag is marked as played before the full save
		// below.
		AbstractManager<PlayerManager>.GetInstance().PlayerModel.IsLock = false;
		AbstractManager<TutorialManager>.GetInstance().SetPlayedFlag(TutorialManager.eTutorialFlag.All);

		AbstractManager<PlayerManager>.GetInstance().Save();
		WWWPostBaseModel.Initialize(receive.UserId, receive.NewAuthKey);

		// The screen closes first, then the success dialog is shown.
		Hide(null);

		var showDialog = new DialogBuilder();
		showDialog.SetMessage(LocalizedTextManager.GetLocalizedText("TRANSFER_SUCCESS_MSG"));
		showDialog.SetPositiveButton("OK");
		AbstractManager<DialogManager>.GetInstance().ShowDialog(showDialog);
	}

	public override void Show(UIViewController.FinishedShowDelegate finishedEvent, int hashTag = 0) {
		// Starts animation 0 and then finishes showing at once, without waiting for it.
		animationPlayer.Play(0);

		base.Show(finishedEvent, hashTag);

		ShowFinish();
	}

	public override void Hide(UIViewController.FinishedHideDelegate finishedEvent, int hashTag = 0) {
		// Hiding completes immediately after the base call.
		base.Hide(finishedEvent, hashTag);

		HideFinish();
	}
}
