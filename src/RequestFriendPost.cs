using UnityEngine;

/// <summary>
/// フレンド申請API送信モデル
/// </summary>
public class RequestFriendPost : WWWPostBaseModel, IWWWOperator 
{
	public ResponseHandler OnReceivedResponseEvent;

	public override string ApiName { get { return "friend/request_friend.php"; } }

	public string RequestURL
	{
		get
		{
			return this.ApiName;
		}
	}

	public void SetRequestTargetUserId(int userId)
	{
		// Sent as request_user_masters_id, unlike the key the release requests use.
		this.AddParam("request_user_masters_id", userId);
	}

	public void Response(HttpTransaction transaction, WWW www)
	{
		RequestFriendReceived receivedResult = new RequestFriendReceived();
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
