/// <summary>
/// レスポンス受信用インターフェース: a request that hands its parsed response to a handler.
/// </summary>
public interface IWWWPostReceiver
{
	/// <summary>
	/// 受信時の処理
	/// </summary>
	WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent { get; set; }
}
