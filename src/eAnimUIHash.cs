/// <summary>
/// UIのアニメーション. The value is the index of the state in the view's AnimatorPlayer.TagNames.
/// </summary>
public enum eAnimUIHash
{
	SHOW,
	HIDE,
}
