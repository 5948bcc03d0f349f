/*
 * Requests the mail list with no parameters. Response parses a successful reply into
 * GetMailListReceived and hands it to any registered handler; on failure that model's Mails is
 * still null.
 */
using UnityEngine;

public class GetMailListPost : WWWPostBaseModel, IWWWOperator
{
	public ResponseHandler OnReceivedResponseEvent;
	public override string ApiName { get { return "mail/get_mail_list.php"; } }
	public string RequestURL { get { return ApiName; } }
	
	
	public void Response (HttpTransaction transaction, WWW www)
	{
		GetMailListReceived received = new GetMailListReceived();
		
		if (transaction.State == HttpTransaction.eState.SUCCESS)
		{
			received.ConvertToModel (www.text, true);
			string str = received.ToString ();
		}
		
		if (OnReceivedResponseEvent != null) OnReceivedResponseEvent (transaction, received);
		
		www.Dispose ();
	}
	
	public void Progress(float p)
	{
	}
}
