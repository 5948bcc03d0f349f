/*
 * Builds the new-user registration request from user_name and push_token parameters, then turns
 * the reply into a CreateuserReceived and passes it, with the transaction, to the registered
 * handler.
 */
using UnityEngine;

/// <summary>
/// ユーザー新規登録API(login/create_user.php)の送信モデル
/// </summary>
public class CreateUserPost : WWWPostBaseModel, IWWWOperator 
{
	public ResponseHandler OnReceivedResponseEvent;

	public override string ApiName { get { return "login/create_user.php"; } }
	
	public string RequestURL
	{
		get
		{
			return this.ApiName;
		}
	}
	
	public void SetUserName(string name)
	{
		this.AddParam("user_name", name);
	}
	
	public void SetPushToken(string token)
	{
		// A null or empty token is replaced, so push_token is always sent with a value.
		if (string.IsNullOrEmpty(token)) token = "dummy";
		this.AddParam("push_token", token);
	}
	
	public void Response(HttpTransaction transaction, WWW www)
	{
		CreateuserReceived receivedResult = new CreateuserReceived();
		if(transaction.State == ResultType.SUCCESS)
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
