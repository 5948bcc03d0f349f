/*
 * Polls other/get_playing_info.php for the player's current counters. On success the received
 * model is filled, which also updates PlayerManager. The model is then passed to
 * OnReceivedResponseEvent if set, and the WWW is disposed.
 */
using UnityEngine;

public class GetPlayingInfoPost : WWWPostBaseModel, IWWWOperator
{
	public override string ApiName { get { return "other/get_playing_info.php"; } }
	public string RequestURL { get { return ApiName; } }

	public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent;

	public void Response(HttpTransaction transaction, WWW www)
	{
		GetPlayingInfoReceived res = new GetPlayingInfoReceived();
		if (transaction.State == HttpTransaction.STATE.Succeeded)
		{
			res.ConvertToModel(www.text);
		}

		if (OnReceivedResponseEvent != null)
		{
			OnReceivedResponseEvent(transaction, res);
		}
		www.Dispose();
	}

	public void Progress(float p) { }

}
