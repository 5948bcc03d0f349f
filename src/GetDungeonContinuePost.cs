/*
 * Sends the dungeon continue request, which sets no parameters here, and passes the
 * GetDungeonContinueReceived model with the transaction to OnReceivedResponseEvent; the model is
 * sent even when the transaction failed, in which case it is unconverted.
 */
using UnityEngine;
using P31RestKit;


public class GetDungeonContinuePost : WWWPostBaseModel, IWWWOperator
{
    public WWWPostBaseModel.ResponseHandler OnReceivedResponseEvent;

    public GetDungeonContinuePost()
        : base()
    {
    }

    public override string ApiName
    {
        get
        {
            return "dungeon/dungeon_continue.php";
        }
    }

    public string RequestURL
    {
        get { return ApiName; }
    }

    public void Response(HttpTransaction transaction, WWW www)
    {
        GetDungeonContinueReceived model = new GetDungeonContinueReceived();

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

        // Released after the handler returns.
        www.Dispose();
    }

    public void Progress(float p)
    {
    }
}
