/*
 * Sends the gacha list request, which takes no parameters, and delivers a GetGachaListReceived
 * with the transaction to the handler if one is assigned; the WWW is disposed after the handler
 * call.
 */
using UnityEngine;
using System;

/// <summary>
/// ガチャ情報取得API(gacha/get_gacha_list.php)の送信モデル
/// </summary>
public class GetGachaListPost : WWWPostBaseModel, IWWWOperator
{
	public ResponseHandler OnReceivedResponseEvent;

	public override string ApiName { get { return "gacha/get_gacha_list.php"; } }
	
	public string RequestURL
	{
		get
		{
			return this.ApiName;
		}
	}
	
	public void Response(HttpTransaction transaction, WWW www)
	{
		GetGachaListReceived receivedResult = new GetGachaListReceived();
		// A failed transaction yields a receiver whose ActiveGachaList is still an empty list.
		if (transaction.State == ResultType.SUCCESS)
		{
			receivedResult.ConvertToModel(www.text, true);
		}
		
		if ( this.OnReceivedResponseEvent != null )
			this.OnReceivedResponseEvent(transaction, receivedResult);
		
		www.Dispose();
	}

	public void Progress(float p)
	{
		
	}
}
