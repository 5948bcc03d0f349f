using UnityEngine;

/// <summary>
/// This request has no response handler, so callers get no event back, not even on success.
/// </summary>
public class GetFriendRequestPost : WWWPostBaseModel, IWWWOperator
{
	public GetFriendRequestPost() : base()
    {
    }
    
    public override string ApiName
    {
        get
        {
            return "friend/get_friend_request.php";
        }
    }

    public string RequestURL
    {
        get { return ApiName; }
    }


	public void Response(HttpTransaction transaction, WWW www)
	{
		// The model is built and parsed only on success and then dropped; nothing is kept or
		// passed on.
		if (transaction.State == HttpTransaction.TransactionState.SUCCESS) 
		{
			GetFriendRequestReceived model = new GetFriendRequestReceived();

			model.ConvertToModel(www.text, true);
			
			model.ToString();
			
		}

	    www.Dispose();
    }

	public void Progress(float p)
	{
	}
}
