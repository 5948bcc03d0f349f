using UnityEngine;

/// <summary>
/// Requests the picture book record of monsters the player has met.
/// </summary>
public class GetPicturebookPost : WWWPostBaseModel, IWWWOperator
{
	public ResponseHandler OnReceivedResponse;
	
	public override string ApiName
	{
		get
		{
			return "monster/get_picturebook.php";
		}
	}
	
	public string RequestURL 
	{ 
		get
		{
			return ApiName;
		}
	}

	public void Response (HttpTransaction transaction, WWW www)
	{
		GetPicturebookReceived received = new GetPicturebookReceived();
		
		// On failure the handler still gets a received object with an empty picture book.
		if (transaction.State == HttpTransaction.eState.SUCCESS)
		{
			received.ConvertToModel(www.text, true);
		}
		
		if (OnReceivedResponse != null) 
		{
			OnReceivedResponse(transaction, received);
		}
		
		www.Dispose();
	}
	
	public void Progress(float p)
	{
	}

	

}
