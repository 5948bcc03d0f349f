/// <summary>
/// シーン間を仲介する為のインターフェース
/// </summary>
public interface ISceneGift
{
	/// <summary>
	/// Scene that produced this gift, so the receiving scene can branch on where it came from
	/// before casting.
	/// </summary>
	SceneManager.eSceneType Sender { get; }
}
