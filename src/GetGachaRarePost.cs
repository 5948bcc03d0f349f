using UnityEngine;

/// <summary>
/// レアガチャ情報取得API(gacha/get_gacha_rare.php)の送信モデル
/// </summary>
public class GetGachaRarePost : WWWPostBaseModel, IWWWOperator
{
	public ResponseHandler OnReceivedResponseEvent;

	public enum eGachaType
	{
		Single = 1,
		/// <summary>
		/// Takes the value 2 implicitly as the member after Single = 1; SetLotteryType sends that
		/// integer as lottery_type.
		/// </summary>
		Multi,
	}
	


	public override string ApiName { get { return "gacha/get_gacha_rare.php"; } }
	
	public void SetGachaMastersID(int masterID)
	{
		this.AddParam("gacha_masters_id", masterID);
	}
	
	// 1:単発 2:10連
	public void SetLotteryType(eGachaType type)
	{
		this.AddParam("lottery_type", (int)type);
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
		GetGachaRareReceived receivedResult = new GetGachaRareReceived();
		if (transaction.State == ResultType.SUCCESS)
		{
			receivedResult.ConvertToModel(www.text, true);
			var str = receivedResult.ToString();
		}
		
		if ( this.OnReceivedResponseEvent != null )
			this.OnReceivedResponseEvent(transaction, receivedResult);
		
		www.Dispose();
	}

	public void Progress(float p)
	{
	}
}
