/*
 * Builds a serial request for a separate host taken from WWWManager. The caller adds a serial id
 * and an auth word made from a key and a timestamp. Response hands a GetSerialReceived to
 * OnReceivedResponseEvent.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// クライアントからサーバーへ認証に使うPOST処理
/// </summary>
public class GetSerialPost: WWWPostBaseModel, IWWWOperator
{
	public override string ApiName { get { return string.Empty; }}
	/// <summary>
	/// The URL is only the serial host URL, since the suffix and ApiName are both empty strings.
	/// </summary>
	public string RequestURL {  get { return AbstractManager<WWWManager>.GetInstance().SerialAPIHostURL() + (string.Empty); } }
	
	public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent;
	
	/// <summary>
	/// シリアルIDをパラメータに追加
	/// </summary>
	/// <param name="serialId">シリアル</param>
	public void SetSerialId(int serialId)
	{
		this.AddParam("serial_id", serialId);
	}
	
	/// <summary>
	/// クライアント認証キー、認証キットを作成
	/// </summary>
	/// <param name="authKey">認証キー</param>
	/// <param name="timestamp">時刻</param>
	public void SetAuthWord(string authKey, long timestamp)
	{
		// The timestamp is appended as decimal text, so the key "k" with timestamp 12 hashes
		// "k12".
		string str = authKey + timestamp;
		
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes(str);
		
		SHA1 provider = SHA1.Create();
		byte[] hashValue = provider.ComputeHash(bytes);
		
		StringBuilder authKeytmp = new StringBuilder();
		foreach( byte b in hashValue )
		{
			// The "x" format gives no zero padding, so byte 10 becomes "a" and byte 171 becomes
			// "ab". The digest string can therefore be shorter than 40 characters, and the server
			// must expect this exact form.
			authKeytmp.Append(b.ToString("x"));
		}
		provider.Clear();

		this.AddParam("auth_word", authKeytmp.ToString());
		// The same timestamp that went into the hash is sent, so the receiver can recompute the
		// hash.
		this.AddParam("time_stamp", timestamp.ToString());
	}

	/// <summary>
	/// HTTPレスポンス処理
	/// </summary>
	/// <param name="transaction">HTTPトランザクション</param>
	/// <param name="www">HTTPレスポンス</param>
	public void Response (HttpTransaction transaction, WWW www)
	{
		GetSerialReceived recovery = new GetSerialReceived();
		if ( transaction.State == HttpTransaction.RequestResult.Success )
		{
			recovery.ConvertToModel(www.text, true);
		}
		if (this.OnReceivedResponseEvent != null)
			this.OnReceivedResponseEvent(transaction, recovery);
		
		www.Dispose ();
	}
	
	/// <summary>
	/// HTTP通信の進捗状況を受け取る
	/// </summary>
	/// <param name="p">進捗</param>
	public void Progress (float p)
	{
	}
}
