/*
 * Shows the shared connection dialog while a request runs, feeds it progress, and passes the
 * finished transaction to OnFinishedWWWHandler.
 */
using UnityEngine;
using Eclair;


/// <summary>
/// 各リクエストオペレーターから生成された、URLを管理するための変数。
/// ApiNameとリクエストする機能により、通信を行う。
/// 通信後のデータ管理を行う。
/// </summary>
public class WWWClient : IWWWOperator
{
	public delegate void OnFinishedWWW(HttpTransaction transaction, WWW result);
	public OnFinishedWWW OnFinishedWWWHandler;
	public string RequestURL { get; set; }


	public void ShowConnection()
	{
		AbstractManager<DialogManager>.GetInstance().ShowConnectionDialog(0.5f);
	}
	public void Response(HttpTransaction transaction, WWW www)
	{	
		// The handler runs only after the dialog is hidden, and the WWW is disposed as soon as the
		// handler returns, so the handler must read the response before it returns.
		AbstractManager<DialogManager>.GetInstance().HideConnectionDialog(()=>{
			OnFinishedWWWHandler(transaction, www);
			
			www.Dispose();
			www = null;
		});
	}

    public void Progress(float progress)
    {
        // Converts 0–1 progress to a count out of 100: 0.456 becomes 45.
        AbstractManager<DialogManager>.GetInstance().SetConnectionDialogProgress((int)(progress * 100), 100);
    }
}
