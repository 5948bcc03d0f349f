using UnityEngine;

/// <summary>
/// ノーマルガチャ情報取得API(gacha/get_gacha_normal.php)の送信モデル
/// </summary>
public class GetGachaNormalPost : WWWPostBaseModel, IWWWOperator
{
	public ResponseHandler OnReceivedResponseEvent;

	public override string ApiName { get { return"gacha/get_gacha_normal.php"; } }
	
	public void SetGachaMastersID(int masterID)
	{
		this.AddParam("gacha_masters_id", masterID);
	}
	
	public void SetLotteryCount(int count)
	{
		// The count is sent as lottery_num, the same key the friend-gacha request uses.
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
		GetGachaNormalReceived receivedResult = new GetGachaNormalReceived();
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
