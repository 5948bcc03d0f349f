/// <summary>
/// セルのアニメーション. The value is the index of the state in the cell's AnimatorPlayer.TagNames.
/// </summary>
public enum AnimationTag
{
	In,
	Out,
}
