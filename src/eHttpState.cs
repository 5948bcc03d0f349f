/// <summary>
/// Http通信結果
/// </summary>
public enum eHttpState
{
	/// <summary>
	/// 成功
	/// </summary>
	Success,
	/// <summary>
	/// Error
	/// </summary>
	Failed,
	/// <summary>
	/// キャンセル
	/// </summary>
	Cancel,
	/// <summary>
	/// タイムアウト
	/// </summary>
	TimeOut,
}
