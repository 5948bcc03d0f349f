/*
 * Sends a denial for one friend request and delivers the parsed DenialFriendRequestReceived, which
 * carries the response's request_list, to OnReceivedResponseEvent. Call SetRequestTargetUserId
 * before sending.
 */
using UnityEngine;

public class DenialFriendRequestPost : WWWPostBaseModel, IWWWOperator
{
    public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent;

	public DenialFriendRequestPost() : base()
    {
    }
    
    public override string ApiName
    {
        get
        {
            return "friend/denial_friend_request.php";
        }
    }

    public string RequestURL
    {
        get { return ApiName; }
    }

    public void SetRequestTargetUserId(int userId)
    {
		AddParam("request_user_masters_id", userId);        
    }

	public void Response(HttpTransaction transaction, WWW www)
	{
		// Built unconditionally, so a failed transaction reaches the handler with RequestList
		// still null.
		DenialFriendRequestReceived model = new DenialFriendRequestReceived();
		
		if (transaction.State == HttpTransaction.TransactionState.SUCCESS) 
		{
			model.ConvertToModel(www.text, true);
			
			model.ToString();
			
		}
		
		// イベントがセットされていれば
		if (OnReceivedResponseEvent != null)
		{
			// イベントを発生
			OnReceivedResponseEvent(transaction, model);
		}
		
	    www.Dispose();
    }

	public void Progress(float p)
	{
	}
}
