/*
 * Lets the user enter a present code through a software keyboard and sends it to the server once
 * it is exactly 16 characters. When the keyboard closes, the text is trimmed and stored in
 * inputCode. Both the display and Retry read that field. The text is shown across the texts
 * fields, four characters per field. Pressing send checks for empty or wrong-length input and
 * shows a dialog for each case; otherwise Retry posts a CheckSerialPost. On success, a dialog's OK
 * pops this screen off the navigation stack. Every Show clears the previous code.
 */
using UnityEngine;

/// <summary>
/// プレゼントコードコントローラー.
/// </summary>
public class PresentCodeViewController : UIConnectionViewController {
	/// <summary>
	/// 入力ボタン.
	/// </summary>
	[SerializeField]
	private tk2dButtonPhysics2D	inputCodeButton;
	/// <summary>
	/// 送信ボタン.
	/// </summary>
	[SerializeField]
	private tk2dButtonPhysics2D	sendButton;
	/// <summary>
	/// 入力テキスト(一枠4文字分).
	/// </summary>
	[SerializeField]
	private tk2dTextMesh[]		texts;

	/// <summary>
	/// プレゼントコード文字列.
	/// </summary>
	private string	inputCode;
	/// <summary>
	/// ソフトウェアキーボード.
	/// </summary>
	private SoftwareKeyboard	keyboard;

	protected override void Awake() {
		base.Awake();

		inputCodeButton.ButtonPressedEvent += this.OnPressedInputCode;
		sendButton.ButtonPressedEvent += this.OnPressedSend;

		// The keyboard component is added to this object once, and its close callback feeds
		// OnClosedKeyboard.
		keyboard = this.gameObject.AddComponent<SoftwareKeyboard>();
		keyboard.OnClosedKeyboardEvent = OnClosedKeyboard;
	}

	/// <summary>
	/// 入力ボタンを押下した際の処理.
	/// </summary>
	/// <param name="button">ボタン.</param>
	private void OnPressedInputCode(tk2dButtonPhysics2D button) {
		// The keyboard opens prefilled with the current code, so the user edits it rather than
		// retyping.
		keyboard.Open(TouchScreenKeyboardType.Default, this.inputCode);
	}
	/// <summary>
	/// キーボードを閉じたときの処理.
	/// </summary>
	/// <param name="input">入力された文字列.</param>
	private void OnClosedKeyboard(string input) {
		// Input longer than 16 characters keeps only its first 16. Null or empty input is stored
		// as is and blanks every field.
		if(!string.IsNullOrEmpty(input) && 16 < input.Length) {
			input = input.Substring(0, 16);
		}

		this.inputCode = input;
		this.SetInputCode(this.inputCode);
	}

	/// <summary>
	/// 入力欄にコード文字列増け設定する.
	/// </summary>
	/// <param name="code">Code.</param>
	private void SetInputCode(string code) {
		// 空の場合は、何も表示しない.
		if(string.IsNullOrEmpty(code)) {
			for(int i = 0; i < this.texts.Length; ++i) {
				this.texts[i].text = string.Empty;
			}

			return;
		}

		// Field i shows characters i*4 up to i*4+4. For example, a 10-character code over four
		// fields shows 4, 4, 2 and 0 characters.
		int count = code.Length;

		for(int i = 0; i < texts.Length; ++i) {
			int start = i * 4;
			int end = (i + 1) * 4;

			// Applies when the code ends before this field's last slot: the remaining tail is
			// shown if it starts inside the field, otherwise the field is empty.
			if(code.Length < end) {
				if(start < count) {
					texts[i].text = code.Substring(start, code.Length - start);
				} else {
					this.texts[i].text = string.Empty;
				}
			} else {
				texts[i].text = code.Substring(start, 4);
			}
		}
	}

	/// <summary>
	/// 送信ボタンを押下した際の処理.
	/// </summary>
	/// <param name="button">ボタン.</param>
	private void OnPressedSend(tk2dButtonPhysics2D button) {
		if(string.IsNullOrEmpty(this.inputCode)) {
			DialogBuilder builder = new DialogBuilder();
			builder.SetMessage(LocalizedTextManager.GetLocalizedText("PRESENT_NOT_INPUT"));
			builder.SetPositiveButton("OK", null);


			AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
			return;
		} else if(this.inputCode.Length != 16) {
			DialogBuilder builder = new DialogBuilder();
			builder.SetMessage(LocalizedTextManager.GetLocalizedText("PRESENT_NOT_LENGTH"));
			builder.SetPositiveButton("OK", null);


			AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
			return;
		} else {
			this.Retry();
		}
	}

	/// <summary>
	/// プレゼントコードを再試行する処理.
	/// </summary>
	protected override void Retry() {
		CheckSerialPost post = new CheckSerialPost();
		
		post.SetSerialKey(this.inputCode);
		// The inherited OnReceivedPostResult handles the response.
		post.OnReceivedResponseEvent = OnReceivedPostResult;
		
		base.WWWPost(post, post);
	}
	/// <summary>
	/// プレゼントコードを取得を失敗した際の処理.
	/// </summary>
	protected override void Cancel() {
	}
	/// <summary>
	/// プレゼントコードの取得に成功した際の処理.
	/// </summary>
	/// <param name="received">Received.</param>
	protected override void Success(WWWReceivedBaseModel received) {
		DialogBuilder builder = new DialogBuilder();
		builder.SetMessage(LocalizedTextManager.GetLocalizedText("PRESENT_SUCCESS"));
		// OK closes this screen by popping it from the navigation stack.
		builder.SetPositiveButton("OK", () => {
		                          	this.navigationController.Pop();
		                          });

		AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
	}

	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0) {
		// The code is cleared before showing so an earlier entry does not reappear.
		this.inputCode = string.Empty;
		this.SetInputCode(this.inputCode);

		base.Show(finishedEvent, hashTag);
		this.ShowFinish();
	}
	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0) {
		base.Hide(finishedEvent, hashTag);
		this.HideFinish();
	}
}
