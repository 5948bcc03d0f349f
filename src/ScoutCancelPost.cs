/*
 * Cancels a scout by id and passes a ScoutCancelReceived, which carries no data, to
 * OnReceivedResponseEvent if one is set.
 */
using UnityEngine;
using System;

/// <summary>
/// スカウトキャンセルに使うPOST処理
/// </summary>
public class ScoutCancelPost: WWWPostBaseModel, IWWWOperator
{
	public override string ApiName { get { return "scout/scout_cancel.php" ; }}
	public string RequestURL {  get { return ApiName; } }
		
	public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent;
	
	/// <summary>
	/// スカウトIDをパラメータに追加する
	/// </summary>
	/// <param name="_scoutId"> スカウトID</param>
	public void SetCancelScoutId(int _scoutId)
	{
		// Sent under the key "scout_id", the same key that ScoutMonsterPost uses.
		this.AddParam("scout_id", _scoutId);
	}
		
	/// <summary>
	/// HTTPレスポンス処理
	/// </summary>
	public void Response (HttpTransaction transaction, WWW www)
	{
		ScoutCancelReceived recovery = new ScoutCancelReceived();
		if (transaction.State == HttpTransaction.RequestResult.Success)
		{
			// Conversion reads no fields, but it still runs only on success.
			recovery.ConvertToModel(www.text, true);
		}
		if (this.OnReceivedResponseEvent != null)
		{
			this.OnReceivedResponseEvent(transaction, recovery);
		}
		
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
