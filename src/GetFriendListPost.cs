/*
 * Requests the friend list and delivers the sorted GetFriendListReceived model, with the
 * transaction, to the handler stored through OnReceivedResponseEvent. Unlike the other posts here,
 * the handler sits in a private field behind a property.
 */
using UnityEngine;

public class GetFriendListPost : WWWPostBaseModel, IWWWPostReceiver, IWWWOperator
{
    /// <summary>
    /// レスポンスハンドラ
    /// </summary>
    WWWPostBaseModel.ResponseHandler m_OnReceivedResponseEvent;

	public GetFriendListPost() : base()
    {
    }
    
    public override string ApiName
    {
        get
        {
            return "friend/get_friend_list.php";
        }
    }

    /// <summary>
    /// 受信時の処理を設定
    /// </summary>
    public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent
    {
        get
        {
            return m_OnReceivedResponseEvent;
        }
        set
        {
            m_OnReceivedResponseEvent = value;
        }
    }

    /// <summary>
    /// リクエストURL、要は今回はアクションコードやんけ
    /// </summary>
    public string RequestURL
    {
        get { return ApiName; }
    }

    /// <summary>
    /// レスポンスデリゲート
    /// </summary>
    /// <param name="transaction">トランザクション</param>
    /// <param name="www">ロードデータ</param>
	public void Response(HttpTransaction transaction, WWW www)
	{
		// Created before the state check, so a failed request still calls the handler, with
		// FriendList null.
		GetFriendListReceived model = new GetFriendListReceived();
		
		if (transaction.State == HttpTransaction.TransactionState.SUCCESS) 
		{
			model.ConvertToModel(www.text, true);
		}
		
		// イベントがセットされていれば
		if (m_OnReceivedResponseEvent != null)
		{
			// イベントを発生
			m_OnReceivedResponseEvent(transaction, model);
		}
		
	    // Disposed only after the handler returns.
	    www.Dispose();
    }

	public void Progress(float p)
	{
	}
}
