using UnityEngine;

public class GetMissionListPost : WWWPostBaseModel, IWWWOperator
{
	public ResponseHandler OnReceivedResponseEvent;
	public override string ApiName { get { return "mission/get_mission_list.php"; } }
	public string RequestURL { get { return ApiName; } }
	
	
	public void Response (HttpTransaction transaction, WWW www)
	{
		GetMissionListReceived received = new GetMissionListReceived();
		
		if (transaction.State == HttpTransaction.eState.SUCCESS)
		{
			received.ConvertToModel (www.text, true);
		}
		
		// On failure the handler gets a model whose MissionList is null.
		if (OnReceivedResponseEvent != null) OnReceivedResponseEvent (transaction, received);
		
		www.Dispose ();
	}
	
	public void Progress(float p)
	{
	}
}
