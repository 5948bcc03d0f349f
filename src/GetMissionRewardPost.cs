using UnityEngine;

public class GetMissionRewardPost : WWWPostBaseModel, IWWWOperator
{
	public ResponseHandler OnReceivedResponseEvent;
	public override string ApiName { get { return "mission/get_mission_reward.php"; } }
	public string RequestURL { get { return ApiName; } }
	

	public void SetClearedMissionID (int missionID)
	{
		this.AddParam ("user_mission_managers_id", missionID);
	}

	
	public void Response (HttpTransaction transaction, WWW www)
	{
		GetMissionRewardReceived received = new GetMissionRewardReceived();
		
		if (transaction.State == HttpTransaction.eState.SUCCESS)
		{
			received.ConvertToModel (www.text, true);
			string str = received.ToString ();
		}
		
		// A failed request still reaches the handler, with an unparsed model.
		if (OnReceivedResponseEvent != null) OnReceivedResponseEvent (transaction, received);
		
		www.Dispose ();
	}
	
	public void Progress(float p)
	{
	}
}
