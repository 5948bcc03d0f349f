using System;
using System.Security.Cryptography;

using UnityEngine;

/// <summary>
/// Get data base post.
/// </summary>
public class GetDataBasePost : WWWPostBaseModel , IWWWOperator
{
	/// <summary>
	/// アクションに割り当てるデリゲートメソッド（avoid）
	/// </summary>
	public Action<HttpTransaction, GetDataBaseReceived> OnReceivedResponseEvent;

	public GetDataBasePost ()
	{
	}
	    
	/// <summary>
	/// APIの名前
	/// </summary>
	/// <value>The name of the API.</value>
	public override string ApiName
    {

		get
        {

			return "downloads/get_data_base.php";

		}

	}

	/// <summary>
	/// リクエストのURLとメソッドの取得 ( POST or GET ) 
	/// </summary>
	/// <value>The URL.</value>
	public string RequestURL
    {
		get
        {
			return ApiName;
		}
	}

	/// <summary>
	/// 通信のレスポンス
	/// </summary>
	/// <param name="www">Www.</param>
	public void Response( HttpTransaction transaction, WWW  www )
    {
		
		// Created before the state check so the listener always receives a non-null model.
		var model = new GetDataBaseReceived ();
		
		if (transaction.State == HttpTransaction.TransactionState.Success) 
        {
			model.ConvertToModel (www.text);
			// The returned string is discarded.
			model.ToString();
		}
		
		// Fires for both outcomes; on failure the versions read as zero and the URLs as null.
		if( OnReceivedResponseEvent!=null )
        {
			// デリゲートメソッド
			OnReceivedResponseEvent (transaction, model);
		}

		//interface解除のため必ず処理する
		www.Dispose ();

	}

	/// <summary>
	/// 進行状況
	/// </summary>
	/// <param name="p">P.</param>
	public void Progress(float p){
	}
}
