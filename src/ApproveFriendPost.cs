/*
 * Builds the friend-approval request and turns its response into an ApproveFriendReceived model,
 * which is handed to OnReceivedResponseEvent together with the transaction. Set the target with
 * SetApproveTargetUserId before the request is sent.
 */
using UnityEngine;

public class ApproveFriendPost : WWWPostBaseModel, IWWWOperator
{
    public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent;

	public ApproveFriendPost() : base()
    {
    }
    
    public override string ApiName
    {
        get
        {
            return "friend/approve_friend.php";
        }
    }

    public string RequestURL
    {
        get { return ApiName; }
    }

    public void SetApproveTargetUserId(int userId)
    {
		AddParam("approve_user_masters_id", userId);

        
    }

	public void Response(HttpTransaction transaction, WWW www)
	{
		// The model is created even when the transaction fails, so a failed call still reaches the
		// handler with an unconverted model whose ApproveFriend is null.
		ApproveFriendReceived model = new ApproveFriendReceived();
		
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
		
	    // Disposed after the handler runs; the handler receives only the transaction and the
	    // model.
	    www.Dispose();
    }

	public void Progress(float p)
	{
	}
}
