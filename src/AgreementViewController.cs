/*
 * Runs the terms-of-use screen. Awake wires the agree, refuse and policy buttons to handlers, and
 * OnDestroy unwires them. The agree and refuse handlers report the choice as true or false through
 * OnSelectAgreement. Show and Hide call the base version and then finish straight away.
 */
using UnityEngine;

/// <summary>
/// 利用規約に同意、または拒否を選択する画面のクラスです.
/// </summary>
public class AgreementViewController : UIViewController {
	// 同意ボタン
	[SerializeField] tk2dButtonPhysics2D positiveButton;
	// 拒否ボタン
	[SerializeField] tk2dButtonPhysics2D negativeButton;
	// プライバシーポリシーを見るボタン
	[SerializeField] tk2dButtonPhysics2D policyButton;

	// 選択コールバック
	public System.Action<bool> OnSelectAgreement;
	
//##########################################################
//							コールバック系					  #
//##########################################################
	/// 初期化
	protected override void Awake()
	{
		base.Awake();
		// 同意ボタンコールバック設定
		this.positiveButton.ButtonPressedEvent += this.OnSelectPositive;
		// 拒否ボタンコールバック設定
		this.negativeButton.ButtonPressedEvent += this.OnSelectNegative;
		//プライバシーポリシーを見るボタンボタンコールバック設定
		this.policyButton.ButtonPressedEvent += this.OnSelectPolicy;
	}

	// 終了
	private new void OnDestroy()
	{
		// 同意ボタンコールバック削除
		this.positiveButton.ButtonPressedEvent -= this.OnSelectPositive;
		// 拒否ボタンコールバック削除
		this.negativeButton.ButtonPressedEvent -= this.OnSelectNegative;
		// プライバシーポリシーを見るボタンボタンコールバック削除
		this.policyButton.ButtonPressedEvent -= this.OnSelectPolicy; 
		// Clearing the callback means the destroyed view no longer holds a reference to the
		// owner's handler.
		OnSelectAgreement = null;
	}
//##########################################################
//							ボタン系						  #
//##########################################################
	// プライバシーポリシーを見るボタンの処理
	private void OnSelectPolicy(tk2dButtonPhysics2D button)
	{
		// Opens the privacy policy page through Unity's Application.OpenURL. Unlike the other two
		// buttons, this one has no IsAnimation check.
		Application.OpenURL("http://game-site.example/policy/");
	}

	// 利用規約に同意ボタンの処理
	private void OnSelectPositive(tk2dButtonPhysics2D button)
	{
		// Presses are ignored while IsAnimation is true, so no choice is reported during a
		// transition.
		if (!this.IsAnimation)
		{
			// Invoked without a null check, so OnSelectAgreement must be assigned before either
			// choice button can be pressed.
			this.OnSelectAgreement(true);
		}
	}
	// 利用規約を拒否ボタンの処理
	private void OnSelectNegative(tk2dButtonPhysics2D button)
	{
		if (!this.IsAnimation)
		{
			this.OnSelectAgreement(false);
		}
	}
	//##########################################################
	//							表示、非表示系					  #
	//##########################################################

	/// 表示
	public override void Show(FinishedShowDelegate finishedEvent , int hashTag=0)
	{
		base.Show(finishedEvent , hashTag);

		// ShowFinish follows the base Show directly, with nothing awaited in between.
		this.ShowFinish();
	}

	/// 非表示
	public override void Hide(FinishedHideDelegate finishedEvent , int hashTag=0)
	{
		base.Hide(finishedEvent , hashTag);

		// HideFinish follows the base Hide directly, mirroring Show.
		this.HideFinish();
	}

}
