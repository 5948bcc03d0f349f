using UnityEngine;

/// <summary>
/// Confirmation screen for a coupling: both parents, the gold price and the success chance, then
/// forwards the Yes/No taps to handlers set by the caller.
/// </summary>
public class MonsterCouplingCheckViewController : UIViewController
{
	/// <summary>左のモンスターPrefab</summary>
	[SerializeField]
	private UISubViewPrefab leftMonsterIconPrefab;
	/// <summary>右のモンスターPrefab</summary>
	[SerializeField]
	private UISubViewPrefab rightMonsterIconPrefab;

	/// <summary>値段</summary>
	[SerializeField]
	private tk2dTextMesh priceText;
	/// <summary>成功確率</summary>
	[SerializeField]
	private tk2dTextMesh probabilityText;

	/// <summary>「する」ボタン</summary>
	[SerializeField]
	private tk2dButtonPhysics2D positiveButton;
	/// <summary>「しない」ボタン</summary>
	[SerializeField]
	private tk2dButtonPhysics2D negativeButton;

	/// <summary>アニメーションプレイヤー</summary>
	[SerializeField]
	private AnimatorPlayer animatorPlayer;
	/// <summary>アニメーションステートチェッカー</summary>
	[SerializeField]
	private AnimatorStateChecker animatorStateChecker;

	private MonsterIconAndTribeController leftMonsterIcon;
	private MonsterIconAndTribeController rightMonsterIcon;

	/// <summary>Yesボタンタップハンドラ</summary>
	private System.Action OnPressedPositiveButtonHandler;
	/// <summary>Noボタンタップハンドラ</summary>
	private System.Action OnPressedNegativeButtonHandler;

	/// <summary>Awake</summary>
	protected override void Awake()
	{
		// コントローラを抽出
		this.leftMonsterIcon = this.leftMonsterIconPrefab.Instance.GetComponent<MonsterIconAndTribeController>();
		this.rightMonsterIcon = this.rightMonsterIconPrefab.Instance.GetComponent<MonsterIconAndTribeController>();

		// タップハンドラを登録
		this.positiveButton.ButtonUpEvent += OnPressedPositiveButton;
		this.negativeButton.ButtonUpEvent += OnPressedNegativeButton;

		// ベースAwake
		base.Awake();
	}

	/// <summary>合体データをセットする</summary>
	/// <param name="left">左のモンスター</param>
	/// <param name="right">右のモンスター</param>
	/// <param name="price">値段</param>
	/// <param name="successProbability">成功確率(%)</param>
	public void SetCouplingData(MonsterModel left, MonsterModel right, int price, int successProbability)
	{
		leftMonsterIcon.SetMonster(left);
		rightMonsterIcon.SetMonster(right);
		priceText.text = GameDefines.GetGoldString(price);
		probabilityText.text = successProbability + "%";
	}

	/// <summary>Yesボタンタップハンドラをセットする</summary>
	public void SetPositiveButtonHandler(System.Action handler)
	{
		OnPressedPositiveButtonHandler = handler;
	}

	/// <summary>Noボタンタップハンドラをセットする</summary>
	public void SetNegativeButtonHandler(System.Action handler)
	{
		OnPressedNegativeButtonHandler = handler;
	}

	/// <summary>Yesボタンタップ時</summary>
	private void OnPressedPositiveButton(tk2dButtonPhysics2D button)
	{
		SoundManager.GetInstance().PlayDecide();
		if(OnPressedPositiveButtonHandler != null)
		{
			OnPressedPositiveButtonHandler.Invoke();
		}
	}

	/// <summary>Noボタンタップ時</summary>
	private void OnPressedNegativeButton(tk2dButtonPhysics2D button)
	{
		SoundManager.GetInstance().PlayCancel();
		if(OnPressedNegativeButtonHandler != null)
		{
			OnPressedNegativeButtonHandler.Invoke();
		}
	}

	/// <summary>Show開始</summary>
	public override void Show(FinishedShowDelegate finishedEvent, int hashTag = 0)
	{
		base.Show(finishedEvent, hashTag);

		// アニメーション開始
		this.animatorPlayer.Play(0);
		this.animatorStateChecker.OnFinishedEvent = OnFinishedShowAnimation;
	}

	private void OnFinishedShowAnimation()
	{
		ShowFinish();
	}

	/// <summary>
	/// The partner view also hides this view when it was never shown and waits for the callback,
	/// so an inactive view finishes at once instead of waiting for an animation that cannot run.
	/// </summary>
	public override void Hide(FinishedHideDelegate finishedEvent, int hashTag = 0)
	{
		base.Hide(finishedEvent, hashTag);

		if(!this.gameObject.activeInHierarchy)
		{
			HideFinish();
			return;
		}

		// アニメーション開始
		this.animatorPlayer.Play(1);
		this.animatorStateChecker.OnFinishedEvent = OnFinishedHideAnimation;
	}

	private void OnFinishedHideAnimation()
	{
		HideFinish();
	}
}
