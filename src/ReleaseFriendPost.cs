using UnityEngine;

/// <summary>
/// フレンド解除APIの送信モデル
/// </summary>
public class ReleaseFriendPost : WWWPostBaseModel, IWWWOperator 
{
	public ResponseHandler OnReceivedResponseEvent;

	public override string ApiName { get { return "friend/release_friend.php"; } }

	public string RequestURL
	{
		get
		{
			return this.ApiName;
		}
	}

	public void SetReleaseTargetUserId(int userId)
	{
		this.AddParam("release_user_masters_id", userId);
	}

	public void Response(HttpTransaction transaction, WWW www)
	{
		ReleaseFriendReceived receivedResult = new ReleaseFriendReceived();
		// Parsing runs only on success, though the receiver reads nothing from the body.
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
