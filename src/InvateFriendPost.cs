using UnityEngine;

/// <summary>
/// フレンド招待API送信モデル
/// </summary>
public class InvateFriendPost : WWWPostBaseModel, IWWWOperator 
{
	public ResponseHandler OnReceivedResponseEvent;

	/// <summary>
	/// The path spelling "invate" must match the server route. Changing it would change the URL.
	/// </summary>
	public override string ApiName { get { return "friend/invate_friend.php"; } }

	public string RequestURL
	{
		get
		{
			return this.ApiName;
		}
	}
	
	/// <summary>
	/// No parameters are added before sending, so the request carries only what the base class
	/// supplies.
	/// </summary>
	public void Response(HttpTransaction transaction, WWW www)
	{
		InvateFriendReceived receivedResult = new InvateFriendReceived();
		if (transaction.State == ResultType.SUCCESS)
		{
			receivedResult.ConvertToModel(www.text, true);
		}
		// The callback is optional. A failed transaction still delivers an unconverted model.
		if ( this.OnReceivedResponseEvent != null )
			this.OnReceivedResponseEvent(transaction, receivedResult);
		
		www.Dispose();
	}

	public void Progress(float p)
	{
	}
}
