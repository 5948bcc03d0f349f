using UnityEngine;

/// <summary>
/// お知らせ情報取得API(login/get_notice.php)の送信モデル
/// </summary>
public class GetNoticePost : WWWPostBaseModel, IWWWOperator
{
	public ResponseHandler OnReceivedResponseEvent;

	public override string ApiName { get { return "login/get_notice.php"; } }
	
	public string RequestURL
	{
		get
		{
			return this.ApiName;
		}
	}
	
	public void Response(HttpTransaction transaction, WWW www)
	{
		GetNoticeReceived receivedResult = new GetNoticeReceived();
		// A failed transaction leaves Informations null.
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
