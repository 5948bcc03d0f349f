/*
 * Runs the scout for one scout id and parses the reply into a MonsterListMaster inside
 * ScoutMonsterReceived.
 */
using UnityEngine;
using System;

/// <summary>
/// スカウト成功の時に使うPOST処理
/// </summary>
public class ScoutMonsterPost: WWWPostBaseModel, IWWWOperator
{
	public override string ApiName { get { return "scout/scout_monster.php" ; }}
	public string RequestURL {  get { return ApiName; } }
	
	public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent;
	
	/// <summary>
	/// スカウトIDをパラメータに追加する
	/// </summary>
	public void SetScoutMonsterID(int scoutId)
	{
		this.AddParam("scout_id", scoutId);
	}
	
	/// <summary>
	/// HTTPレスポンス処理
	/// </summary>
	/// <param name="transaction">HTTPトランザクション</param>
	/// <param name="www">HTTPレスポンス</param>
	public void Response (HttpTransaction transaction, WWW www)
	{
		ScoutMonsterReceived recovery = new ScoutMonsterReceived();
		if (transaction.State == HttpTransaction.RequestResult.Success)
		{
			recovery.ConvertToModel(www.text, true);
		}
		// Invoked directly, so the handler must be assigned before the response arrives. On
		// failure ScoutList is null.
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
