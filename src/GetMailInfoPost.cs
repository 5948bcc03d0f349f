/*
 * Builds the request for one mail's details: SetMailID adds the mail_id parameter, and Response
 * turns a successful reply into a GetMailInfoReceived and passes it to any registered handler.
 */
using UnityEngine;

public class GetMailInfoPost : WWWPostBaseModel, IWWWOperator
{
	public ResponseHandler OnReceivedResponseEvent;
	public override string ApiName { get { return "mail/get_mail_info.php"; } }
	public string RequestURL { get { return ApiName; } }

	public GetMailInfoPost()
	{
	}

	public void SetMailID (int mailId)
	{
		AddParam ("mail_id", mailId);
	}


	public void Response (HttpTransaction transaction, WWW www)
	{
		GetMailInfoReceived received = new GetMailInfoReceived();

		if (transaction.State == HttpTransaction.eState.SUCCESS)
		{
			received.ConvertToModel (www.text, true);
			string str = received.ToString ();
		}

		// The handler also runs when the request fails, receiving an unparsed model, so it has to
		// check transaction.State itself.
		if (OnReceivedResponseEvent != null) OnReceivedResponseEvent (transaction, received);

		www.Dispose ();
	}
	
	
	public void Progress(float p)
	{
	}
}
