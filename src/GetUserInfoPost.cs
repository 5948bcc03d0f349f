using UnityEngine;

/// <summary>
/// ユーザー情報取得APIの送信モデル
/// </summary>
public class GetUserInfoPost : WWWPostBaseModel, IWWWOperator
{
	public ResponseHandler OnReceivedResponseEvent;

	public override string ApiName { get { return "friend/get_user_info.php"; } }
	
	// uid指定でフレンドを参照します
	public void SetFriendId(int userId)
	{
		// Without this call, no target_user_masters_id parameter is added to the request.
		this.AddParam("target_user_masters_id", userId);
	}
	
	public string RequestURL
	{
		get
		{
			return this.ApiName;
		}
	}
	
	public void Response(HttpTransaction transaction, WWW www)
	{
		GetUserInfoReceived receivedResult = new GetUserInfoReceived();
		if (transaction.State == ResultType.SUCCESS)
		{
			receivedResult.ConvertToModel(www.text, true);
			var str = receivedResult.ToString();
		}
		if ( this.OnReceivedResponseEvent != null )
			this.OnReceivedResponseEvent(transaction, receivedResult);
		
		www.Dispose();
	}

	public void Progress(float p)
	{
	}
}
