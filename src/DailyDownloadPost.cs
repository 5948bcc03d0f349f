using System;
using UnityEngine;
using System.Security.Cryptography;

public class DailyDownloadPost : WWWPostBaseModel, IWWWOperator {

	/// <summary>
	/// APIの名前
	/// </summary>
	private string apiName;

	public Action<HttpTransaction, MasterDownloadReceived> OnReceivedResponseEvent;

	MasterParser masterParser;

	public DailyDownloadPost ()
	{
	}

	/// <summary>
	/// リクエストのAPI名
	/// </summary>
	/// <value>The name of the API.</value>
	public override string ApiName {

		get {

			// ApiName is empty here; the real path comes only through SetApiName and is read back
			// by RequestURL.
			return string.Empty;


		}
	}
	
	/// <summary>
	/// リクエストのURLとメソッドの取得 ( POST or GET ) 
	/// </summary>
	/// <value>The URL.</value>
	public string RequestURL{
		get {
			return apiName;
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
	/// 通信のレスポンス
	/// </summary>
	/// <param name="www">Www.</param>
	public void Response( HttpTransaction transaction, WWW www ) {
		// Sent to listeners only on failure, where it carries no parsed data.
		MasterDownloadReceived model = new MasterDownloadReceived ();
		
		if (transaction.State == HttpTransaction.TransactionState.Success) {

			// Cached under m2.bin, separate from the master data's m1.bin, so daily and master
			// caches do not overwrite each other.
			FileManager.SaveToCache ("m2.bin", www.bytes);
			
			masterParser = MasterParser.GetInstance ();
			
			// On success the listener is handed to the parser, which invokes it instead of this
			// method.
			masterParser.ParseTask (www.text, OnReceivedResponseEvent);
			
		}
		else {
			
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
	}

}
