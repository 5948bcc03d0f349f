/*
 * Lets the player enter a name with the software keyboard. The name button opens the keyboard.
 * OnCloseKeyboard cuts the returned text to ten characters, then stores and displays it. The enter
 * button checks the stored name and either passes it to OnEnterEvent or shows a warning dialog.
 * Button handlers are attached in OnEnable and removed in OnDisable, while the keyboard close
 * callback is set in Awake and cleared in OnDestroy.
 */
using UnityEngine;

/// <summary>
/// 名前を入力する画面のクラスです.
/// </summary>
public class InputNameViewController : UIViewController {
	// 名前表示テキスト
	[SerializeField] tk2dTextMesh nameText;
	// 名前入力ボタン
	[SerializeField] tk2dButtonPhysics2D inputNameButton;
	// 入力完了ボタン
	[SerializeField] tk2dButtonPhysics2D enterButton;

	// 入力完了コールバック
	public System.Action<string> OnEnterEvent;

	// ソフトウェアキーボード
	private SoftwareKeyboard softwareKeyboard;

	// 入力文字列
	private string inputName = string.Empty ;

	protected override void Awake()
	{
		// The keyboard component is fetched and its close callback assigned before base.Awake
		// runs.
		this.softwareKeyboard = this.gameObject.ReliableGetComponent<SoftwareKeyboard>();
		this.softwareKeyboard.OnClosedKeyboardEvent = this.OnCloseKeyboard;
		base.Awake();
	}

	private void OnEnable()
	{
		this.inputNameButton.ButtonPressedEvent += this.OnInputNameButton;
		this.enterButton.ButtonPressedEvent += this.OnEnterButton;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		this.inputNameButton.ButtonPressedEvent -= this.OnInputNameButton;
		this.enterButton.ButtonPressedEvent -= this.OnEnterButton;
	}

	private new void OnDestroy()
	{
		this.softwareKeyboard.OnClosedKeyboardEvent = null;
		this.OnEnterEvent = null;
	}

	// 名前入力ボタンの処理
	private void OnInputNameButton(tk2dButtonPhysics2D button)
	{
		// The keyboard always opens with empty text rather than the current name.
		this.softwareKeyboard.Open(TouchScreenKeyboardType.Default , string.Empty);
	}
	// ソフトウェアキーボードを閉じた時の処理
	private void OnCloseKeyboard(string name)
	{
		// 入力ありなら表示を変更する
		if (!string.IsNullOrEmpty(name))
		{
			// Example: a 14-character entry keeps its first 10 characters. A null or empty result
			// skips this block and leaves the previous name and text unchanged.
			int length = Mathf.Min(name.Length, 10);
			name = name.Substring(0, length);
			this.inputName = name;
			this.nameText.text = name;
			
		}
	}

	// 入力完了ボタンの処理
	private void OnEnterButton(tk2dButtonPhysics2D button)
	{
		// inputName starts empty, so pressing enter before any keyboard input shows the
		// INPUT_NAME_EMPTY dialog and stops.
		if (string.IsNullOrEmpty(this.inputName))
		{			
			DialogBuilder builder = new DialogBuilder();
			builder.SetMessage(LocalizedTextManager.GetLocalizedText("INPUT_NAME_EMPTY"));
			builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), null);
			AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);

			return;
		}

		//入力チェック
		if(1 <= this.inputName.Length && this.inputName.Length <= 10)
		{
			// Within the 1 to 10 range the name is sent unless the screen is animating.
			// OnEnterEvent is not null-checked, so it must be assigned first.
			if (!this.IsAnimation)
			{
				this.OnEnterEvent(this.inputName);
			}
		}
		else
		{
			DialogBuilder builder = new DialogBuilder();
			builder.SetMessage(LocalizedTextManager.GetLocalizedText("INPUT_NAME_LENGTH"));
			builder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), null);
			AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);

			return;
		}
	}

	public override void Show(FinishedShowDelegate finishedEvent , int hashTag=0)
	{
		base.Show(finishedEvent , hashTag);

		// ShowFinish follows the base Show directly, with nothing awaited in between.
		this.ShowFinish();
	}

	public override void Hide(FinishedHideDelegate finishedEvent , int hashTag=0)
	{
		base.Hide(finishedEvent , hashTag);

		// HideFinish follows the base Hide directly.
		this.HideFinish();
	}
}
