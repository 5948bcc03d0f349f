using UnityEngine;

/// <summary>
/// レスポンス通知用インターフェース
/// </summary>
public interface IWWWOperator
{
	/// <summary>
	/// リクエスト URL を取得する
	/// </summary>
	/// <value>The request UR.</value>
	string RequestURL { get; }

	/// <summary>
	/// レスポンスの取得
	/// </summary>
	/// <param name="transaction">Transaction.</param>
	void Response(HttpTransaction transaction, WWW www);

	/// <summary>
	/// Progress の更新
	/// </summary>
	/// <param name="progress">Progress.</param>
	void Progress(float progress);
}
