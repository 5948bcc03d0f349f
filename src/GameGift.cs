/// <summary>
/// Gameシーンから次のシーンへ渡すギフト.
/// </summary>
public class GameGift : ISceneGift
{
	/// <summary>
	/// ゲームを抜けた理由.
	/// </summary>
	public enum eEscapeReason
	{
		None,
		DungeonClear,
	}

	/// <summary>
	/// ゲームを抜けた理由.
	/// </summary>
	public eEscapeReason EscapeReason = eEscapeReason.None;

	public SceneManager.eSceneType Sender
	{
		get { return SceneManager.eSceneType.Game; }
	}
}
