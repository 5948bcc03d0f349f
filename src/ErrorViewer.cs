/// <summary>
/// Builds a DialogBuilder that describes a failed request, either a transport failure or an error
/// code reported by the server. GetConnectionError returns an Optional that stays invalid when the
/// transaction succeeded and the header's result code is accepted. Otherwise the Optional holds a
/// dialog whose message is the localized connection-error text or the header's own message and
/// code. When both checks fail, the header-based dialog is built second and replaces the transport
/// one.
/// </summary>
public class ErrorViewer
{
    static private bool IsError(HttpTransaction transaction, WWWReceivedBaseModel.ReceivedHeader header)
    {
        if(IsError(transaction) == true)
        {
            return false;
        }
        if(IsError(header) == true)
        {
            return false;
        }
        return true;
    }

    static private bool IsError(HttpTransaction transaction)
    {
        // Any state other than Success counts as a failure.
        if(transaction.State == HttpTransaction.eState.Success) // 成功の場合.
        {
            return false;
        }
        return true;
    }

    static private bool IsError(WWWReceivedBaseModel.ReceivedHeader errorCode)
    {
        // Result codes 0 and 49 are accepted; any other value produces an error dialog.
        if(errorCode.resCode == 0 // OKの場合
           || errorCode.resCode == 49) // 通信エラー以外ならば
        {
            return false;
        }
        return true;
    }

    static public Optional<DialogBuilder> GetConnectionError(HttpTransaction transaction, WWWReceivedBaseModel.ReceivedHeader header)
    {
        Optional<DialogBuilder> errorData = new Optional<DialogBuilder>();
        // The Optional starts invalid and becomes valid only when one of the checks below stores a
        // value.
        errorData.Invalide();

        if( IsError(transaction) == true)
        {
            errorData.Value = GetHTTPErrorBuilderFromTransaction(transaction);
            errorData.Valid();
        }

        if( IsError(header) == true)
        {
            errorData.Value = GetHTTPErrorBuilderFromErrorCode(header);
            errorData.Valid();
        }

        return errorData;
    }

    static public DialogBuilder GetHTTPErrorBuilderFromTransaction(HttpTransaction transaction)
    {
        DialogBuilder errorData = new DialogBuilder();
        errorData.SetMessage(AbstractManager<LocalizedTextManager>.GetInstance().GetText("CONNECTION_ERROR"));
        return errorData;
    }

    static public DialogBuilder GetHTTPErrorBuilderFromErrorCode(WWWReceivedBaseModel.ReceivedHeader header)
    {
        DialogBuilder errorData = new DialogBuilder();
        // The server-supplied message is followed on a new line by the header's res value.
        errorData.SetMessage(header.msg + "\nエラーコード:" + header.res);
        return errorData;
    }
}
