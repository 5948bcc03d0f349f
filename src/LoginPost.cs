using UnityEngine;

/// <summary>
/// ログインAPI(login/login.php)の送信モデル
/// </summary>
public class LoginPost : WWWPostBaseModel, IWWWOperator
{
	public ResponseHandler OnReceivedResponseEvent;

	public override string ApiName { get { return "login/login.php"; } }
	
	public string RequestURL
	{
		get
		{
			return this.ApiName;
		}
	}
	
	public void SetPushToken(string token)
	{
		// Null or empty tokens become a fixed placeholder, so push_token is always non-empty.
		if (string.IsNullOrEmpty(token)) token = "dummy";
		this.AddParam("push_token", token);
	}
	
	public void Response(HttpTransaction transaction, WWW www)
	{
		LoginReceived receivedResult = new LoginReceived();
		if (transaction.State == ResultType.SUCCESS)
		{
			receivedResult.ConvertToModel(www.text, true);
		}

		// Invoked without a null check, so OnReceivedResponseEvent must be assigned before the
		// reply arrives.
		this.OnReceivedResponseEvent(transaction, receivedResult);

		www.Dispose();
	}

	public void Progress(float progress)
	{
	}
}
