/*
 * A single-text cell that moves itself off the right edge of the screen whenever it is enabled or
 * disabled, so the in animation that Show plays starts from there.
 */
using UnityEngine;

public class NormalCellController : UIScrollCellController
{
	[SerializeField] private tk2dTextMesh mainText;                 // 本文のテキスト

	private AnimatorPlayer animatorPlayer;                          // アニメーター
	private PositionAnimationKey positionAnimationKey;              // 座標を管理するキーデータ

	// Awake
	protected override void Awake()
	{
		base.Awake ();
		// アニメーションの前準備
		animatorPlayer = GetComponent<AnimatorPlayer>();
		// Hashes are prepared once here, before Show plays the animation.
		animatorPlayer.SetHashes(animatorPlayer.TagNames);
		positionAnimationKey = gameObject.GetComponent<PositionAnimationKey> ();
	}

	private void OnEnable()
	{
		HidePosition ();
	}

	protected override void OnDisable ()
	{
		base.OnDisable ();
		HidePosition ();
	}

	public void SetText(string text)
	{
		mainText.text = text;
	}

	public override void Show()
	{
		animatorPlayer.Play(0);
		base.Show();
	}

	public override void Hide ()
	{
		base.Hide ();
	}

	private void HidePosition()
	{
		if (positionAnimationKey != null)
		{
			// The position key is reset only when the object has one; the transform is moved in
			// either case.
			positionAnimationKey.ResetPosition(ApplicationManager.ScreenWidthPerMeter, 0f, 0f);
		}
		gameObject.transform.SetX(ApplicationManager.ScreenWidthPerMeter);
	}
}
