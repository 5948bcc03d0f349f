using System;
using UnityEngine;
using System.Security.Cryptography;

public class MasterDownloadPost : WWWPostBaseModel, IWWWOperator {

	/// <summary>
	/// APIの名前
	/// </summary>
	private string apiName;


	public Action<HttpTransaction, MasterDownloadReceived> OnReceivedResponseEvent;

	MasterParser masterParser;

	public MasterDownloadPost ()
	{
	}

	/// <summary>
	/// リクエストのAPI名
	/// </summary>
	/// <value>The name of the API.</value>
	public override string ApiName {

		get {

			// Returns null until SetApiName is assigned, so the path must be set before the
			// request is sent.
			return this.apiName;


		}
	}

	/// <summary>
	/// 外部からAPI名をセットする
	/// </summary>
	/// <value>The name of the set API.</value>
	public string SetApiName{
		set{
			this.apiName = value;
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

		MasterDownloadReceived model = new MasterDownloadReceived ();
		
		// On success the cache is written before parsing, so the saved copy exists even if parsing
		// fails.
		if (transaction.State == HttpTransaction.TransactionState.Success) {

			//unity5テスト デフォルト（m1)に上書きセーブ。
			FileManager.SaveToCache ("m1.bin", www.bytes);

			masterParser = MasterParser.GetInstance ();

			// The parser takes over calling the listener; this method does not call it on success.
			masterParser.ParseTask (www.text, OnReceivedResponseEvent);
			
		}
		else {

			//－－－－－－－－－－－－－
			// 失敗した場合
			//－－－－－－－－－－－－－
			if (OnReceivedResponseEvent != null) {
				
				//デリゲートメソッド
				OnReceivedResponseEvent (transaction, model);
				
			}
			
		}
		
		//interface解除のため必ず処理する
		www.Dispose ();

	}

	/// <summary>
	/// 進行状況
	/// </summary>
	/// <param name="p">P.</param>
	public void Progress( float p ) {
		// Progress arrives as 0 to 1; for example 0.425 becomes 42 out of 100, truncated, not
		// rounded.
		int progress = (int)(p * 100);
		AbstractManager<DialogManager>.GetInstance ().SetConnectionDialogProgress (progress, 100);
	}

}
