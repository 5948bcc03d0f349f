/// <summary>
/// ダイアログのアニメーション. The value is the index of the state in the dialog's AnimatorPlayer.TagNames.
/// </summary>
public enum DialogShowState
{
	FadeIn,
	FadeOut,
}
