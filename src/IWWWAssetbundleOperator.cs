using UnityEngine;

/// <summary>
/// アセットバンドル用 Operator.
/// </summary>
public interface IWWWAssetbundleOperator
{
	/// <summary>
	/// Settable here, unlike the plain operator interface, so the same operator can be reused for a
	/// different bundle address.
	/// </summary>
	string RequestURL { get;set; }

	/// <summary>
	/// レスポンス
	/// </summary>
	/// <param name="transaction">Transaction.</param>
	/// <param name="www">Www.</param>
	void Response(HttpTransaction transaction, WWW www);
}
