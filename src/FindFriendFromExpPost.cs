/*
 * Searches for friend candidates inside an experience window around the player's rank and hands
 * the FindFriendFromExpReceived result to OnReceivedResponseEvent. SetPlayerExp turns a rank range
 * into lower_exp and upper_exp, using the rank masters held by PlayerManager.
 */
using UnityEngine;

public class FindFriendFromExpPost : WWWPostBaseModel, IWWWOperator
{
    public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent;

    private const int RankThreshould = 5;

	public FindFriendFromExpPost() : base()
    {
    }
    
    public override string ApiName
    {
        get
        {
            return "friend/find_friend_exp.php";
        }
    }

    public string RequestURL
    {
        get { return ApiName; }
    }

    public void SetPlayerExp(int playerRank)
    {
        // The lower bound is playerRank minus 5, floored at 1: rank 12 gives 7, and rank 4 gives
        // 1.
        int lowerLankkk =  1 < playerRank - RankThreshould ? playerRank - RankThreshould : 1;  
        int upperRank = playerRank + RankThreshould;  

        AllOtherMasters otherMasters = AbstractManager<PlayerManager>.GetInstance().OtherMasters;

        if (otherMasters.PlayerRankCalcMasters.ContainsKey(lowerLankkk))
        {
            AddParam("lower_exp", otherMasters.PlayerRankCalcMasters[lowerLankkk].NeedExp);
        }
        else
        {
            // A lower rank missing from the table sends 0, so the window starts at no experience.
            AddParam("lower_exp", 0);
        }

        if (otherMasters.PlayerRankCalcMasters.ContainsKey(upperRank))
        {
            AddParam("upper_exp", otherMasters.PlayerRankCalcMasters[upperRank].NeedExp);
        }
        else
        {
            // If playerRank + 5 has no master, for example rank 98 in a table ending at 100, the
            // player's own rank threshold is used; playerRank itself is indexed without a check
            // and must exist in the table.
            AddParam("upper_exp", otherMasters.PlayerRankCalcMasters[playerRank].NeedExp);
        }
    }

	public void Response(HttpTransaction transaction, WWW www)
	{
		FindFriendFromExpReceived model = new FindFriendFromExpReceived();
		
		if (transaction.State == HttpTransaction.TransactionState.SUCCESS) 
		{
			model.ConvertToModel(www.text, true);
		}
		
		// イベントがセットされていれば
		if (OnReceivedResponseEvent != null)
		{
			// イベントを発生
			OnReceivedResponseEvent(transaction, model);
		}
		
	    www.Dispose();
    }

	public void Progress(float p)
	{
	}
}
