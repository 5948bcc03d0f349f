/*
 * Sends a stone-purchase record to the payment add-stone endpoint and hands the result to the
 * caller. SetPurchaseInfo must run before the request goes out, because it fills the POST
 * parameters. When the transport reports a response, Response builds an AddStoneReceived model and
 * passes it to OnReceivedResponseEvent.
 */
using UnityEngine;
using System;

public class AddStonePost: WWWPostBaseModel, IWWWOperator
{
	public override string ApiName { get { return "payment/add_stone.php"; }}
	public string RequestURL {  get { return ApiName; } }
	
	public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent;
	
	/// <summary>
	/// 決済情報をセット
	/// </summary>
	/// <param name="info">購入している商品の情報</param>
	public void SetPurchaseInfo(PurchaseInfo info)
	{
		// Copies five fields of the purchase into parameters, one for each key.
		this.AddParam("order_id", info.OrderID);
		this.AddParam("product_id", info.ProductID);
		this.AddParam("pay_token", info.Token);
		this.AddParam("receipt", info.Receipt);
		this.AddParam("signature", info.Signature);
	}
	
	/// <summary>
	/// HTTPレスポンス処理
	/// </summary>
	/// <param name="transaction">HTTPトランザクション</param>
	/// <param name="www">レスポンス内容</param>
	public void Response (HttpTransaction transaction, WWW www)
	{
		AddStoneReceived recovery = new AddStoneReceived();
		// The model is filled only on success. On any other state the handler still receives it,
		// with its fields left at their defaults.
		if ( transaction.State == HttpTransaction.RequestResult.Success )
		{
			recovery.ConvertToModel(www.text, true);
		}
		OnReceivedResponseEvent(transaction, recovery);
		
		www.Dispose ();
	}
	
	/// <summary>
	/// HTTP通信の進捗状況を受け取る
	/// </summary>
	/// <param name="progress">進捗</param>
	public void Progress (float progress)
	{
	}
}
