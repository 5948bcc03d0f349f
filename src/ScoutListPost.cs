/*
 * Requests the scout list and passes ScoutListReceived to OnReceivedResponseEvent.
 */
using UnityEngine;
using System;

/// <summary>
/// スカウトリストに使うPOST処理
/// </summary>
public class ScoutListPost: WWWPostBaseModel, IWWWOperator
{
	public override string ApiName { get { return "scout/scout_list.php" ; }}
	public string RequestURL {  get { return ApiName; } }
		
	public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent;
		
	/// <summary>
	/// HTTPレスポンス処理
	/// </summary>
	public void Response (HttpTransaction transaction, WWW www)
	{
		ScoutListReceived recovery = new ScoutListReceived ();
		if ( transaction.State == HttpTransaction.RequestResult.Success )
		{
			recovery.ConvertToModel(www.text, true);
			recovery.ToString ();
		}
		// Called without a null check, so a handler must be assigned. On failure ScoutList is
		// null.
		OnReceivedResponseEvent(transaction, recovery);
		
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
