using UnityEngine;
using System.Security.Cryptography;
using System;

public class ClientDownloadListPost : WWWPostBaseModel, IWWWOperator {

	public ResponseHandler OnReceivedResponseEvent;

	public ClientDownloadListPost ()
	{
	}

	/// <summary>
	/// APIの名前
	/// </summary>
	/// <value>The name of the API.</value>
	public override string ApiName {

		get {

			return "downloads/client_download_list.php";

		}

	}

	/// <summary>
	/// リクエストのURLとメソッドの取得 ( POST or GET ) 
	/// </summary>
	/// <value>The URL.</value>
	public string RequestURL{
		get {
			return ApiName;
		}
	}

	/// <summary>
	/// 通信のレスポンス
	/// </summary>
	/// <param name="www">Www.</param>
	public void Response( HttpTransaction transaction, WWW www ) {
		
		// The model is created before the state check, so listeners get an empty model on failure
		// rather than null.
		ClientDownloadListReceived model = new ClientDownloadListReceived ();
		
		if (transaction.State == HttpTransaction.TransactionState.Success) {
			
			model.ConvertToModel (www.text);
			
		}
		
		// The event fires on success and failure alike; check transaction.State before reading URL
		// or Msg.
		if (OnReceivedResponseEvent != null) {
			
			//デリゲートメソッド
			OnReceivedResponseEvent (transaction, model);
			
		}

		//interface解除のため必ず処理する
		www.Dispose ();

	}


	public void Progress( float p ) {
		//演出なし
	}


}
