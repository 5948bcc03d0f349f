using UnityEngine;

/// <summary>
/// フレンド申請取り消しAPIの送信モデル
/// </summary>
public class ReleaseApplyPost : WWWPostBaseModel, IWWWOperator
{
	public ResponseHandler OnReceivedResponseEvent;
	
	public override string ApiName { get { return "friend/release_apply.php"; } }
	
	public string RequestURL
	{
		get
		{
			return this.ApiName;
		}
	}
	
	public void SetReleaseTargetUserId(int userId)
	{
		// Uses the same key as ReleaseFriendPost; only ApiName tells the two requests apart.
		this.AddParam("release_user_masters_id", userId);
	}
	
	public void Response(HttpTransaction transaction, WWW www)
	{
		ReleaseApplyReceived receivedResult = new ReleaseApplyReceived();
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
