/*
 * Requests the purchase history from the payment endpoint with no extra parameters. It wraps the
 * reply in GetPurchaseHistoryReceived for OnReceivedResponseEvent.
 */
using UnityEngine;
using System;

/// <summary>
/// 決済履歴取得リクエストクラス
/// </summary>
public class GetPurchaseHistoryPost: WWWPostBaseModel, IWWWOperator
{
	public override string ApiName { get { return "payment/get_purchase_history.php" ; }}
	public string RequestURL {  get { return ApiName; } }
	
    public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent;
	
	/// <summary>
	/// HTTPレスポンス処理
	/// </summary>
	/// <param name="transaction">HTTPトランザクション</param>
	/// <param name="www">HTTPレスポンス</param>
    public void Response (HttpTransaction transaction, WWW www)
	{
		GetPurchaseHistoryReceived recovery = new GetPurchaseHistoryReceived ();
		if ( transaction.State == HttpTransaction.RequestResult.Success )
		{
			// Only a successful transaction fills the totals. Otherwise both stay 0.
			recovery.ConvertToModel(www.text, true);
		}
		if(OnReceivedResponseEvent != null)
			OnReceivedResponseEvent(transaction, recovery);
	   
		// Disposed after the optional handler has run.
		www.Dispose ();
    }
    
	/// <summary>
	/// HTTP通信の進捗状況を受け取る
	/// </summary>
	/// <param name="p">進捗状況</param>
    public void Progress (float p)
	{
    }
}
