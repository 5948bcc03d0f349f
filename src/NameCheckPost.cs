/*
 * Sends a user name for checking under user_name. Response parses a successful reply into a
 * NameCheckReceived, which reads no fields, so the handler OnReceivedReponseEvent learns the
 * outcome only from transaction.State.
 */
using UnityEngine;

public class NameCheckPost : WWWPostBaseModel, IWWWOperator
{
	public override string ApiName
	{
		get
		{
			return "login/name_check.php";
		}
	}

	public ResponseHandler OnReceivedReponseEvent;
	public string RequestURL { get { return ApiName; } }
	
	public NameCheckPost()
	{
	}

	public void SetName( string name )
	{
		AddParam( "user_name", name );
	}
	
	public void Response(HttpTransaction transaction, WWW www)
	{
		NameCheckReceived received = new NameCheckReceived();
		
		if (transaction.State == HttpTransaction.eState.SUCCESS)
		{
			received.ConvertToModel(www.text, true);
		}
		
		if (OnReceivedReponseEvent != null) OnReceivedReponseEvent(transaction, received);

		www.Dispose();
	}
	
	public void Progress(float p)
	{
	}
}
