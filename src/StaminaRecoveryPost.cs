/*
 * Recovers stamina through the shop endpoint and passes StaminaRecoveryReceived to the handler
 * property.
 */
using UnityEngine;
using System;

public class StaminaRecoveryPost: WWWPostBaseModel, IWWWPostReceiver, IWWWOperator
{
	public override string ApiName { get { return "shop/stamina_recovery.php" ; }}
	public string RequestURL {  get { return ApiName; } }
	
	/// <summary>
	/// An auto-property, unlike the fields in the sibling posts.
	/// </summary>
	public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent { get;set; }
	
	/**
	 * HTTPレスポンス処理
	 */
	public void Response (HttpTransaction transaction, WWW www) {
		StaminaRecoveryReceived recovery = new StaminaRecoveryReceived ();
		if ( transaction.State == HttpTransaction.RequestResult.Success ) {
			recovery.ConvertToModel ( www.text, true );
			recovery.ToString();
		}
		// No null check here, so the property must be set before the response arrives.
		OnReceivedResponseEvent ( transaction, recovery );
		
		www.Dispose ();
	}
	
	/*
	 * HTTP通信の進捗状況を受け取る
	 * @param	Progress
	 */
	public void Progress (float p) 
	{
    }
}
