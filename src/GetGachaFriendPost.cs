using UnityEngine;

/// <summary>
/// フレンドガチャ情報取得API(gacha/get_gacha_friend.php)の送信モデル
/// </summary>
public class GetGachaFriendPost : WWWPostBaseModel, IWWWOperator
{
	public ResponseHandler OnReceivedResponseEvent;

	public override string ApiName { get { return"gacha/get_gacha_friend.php"; } }
	
	public void SetGachaMastersID(int masterID)
	{
		this.AddParam("gacha_masters_id", masterID);
	}
	
	public void SetLotteryCount(int count)
	{
		this.AddParam("lottery_num", count);
	}


	public string RequestURL
	{
		get
		{
			return this.ApiName;
		}
	}

	public void Response(HttpTransaction transaction, WWW www)
	{
		GetGachaFriendReceived receivedResult = new GetGachaFriendReceived();
		// On a failed transaction the handler still gets a receiver, but it is left unparsed with
		// default fields.
		if (transaction.State == ResultType.SUCCESS)
		{
			receivedResult.ConvertToModel(www.text, true);
		}
		
		if ( this.OnReceivedResponseEvent != null )
			this.OnReceivedResponseEvent(transaction, receivedResult);
		
		www.Dispose();
	}

	public void Progress(float p)
	{
	}
}
