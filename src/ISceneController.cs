/// <summary>
/// シーンコントローラーのインターフェース
/// </summary>
public interface ISceneController
{
	/// <summary>
	/// ギフト送信用メソッド
	/// </summary>
	/// <returns> The gift.</returns>
	ISceneGift SendGift();

	/// <summary>
	/// ギフト受け取り用メソッド
	/// </summary>
	/// <param name="gift">Gift.</param>
	void ReceiveGift(ISceneGift gift);
}
