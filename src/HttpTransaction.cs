/**
 * HTTPの状態
 */
public struct HttpTransaction
{
    /// 状態
    public eHttpState State;
    /// 理由文
    public string Reason;
    /// レスポンスコード
    public string RetCode;

    // The callers read the success state under these names too; each stands for eHttpState.Success.
    public static class TransactionState { public const eHttpState SUCCESS = eHttpState.Success, Success = eHttpState.Success; }
    public static class eState { public const eHttpState SUCCESS = eHttpState.Success, Success = eHttpState.Success; }
    public static class eTransactionState { public const eHttpState Success = eHttpState.Success; }
    public static class STATE { public const eHttpState Succeeded = eHttpState.Success; }
    public static class RequestResult { public const eHttpState Success = eHttpState.Success; }

    /// <summary>
    /// RetCode is a string, so it is printed as is, with no number formatting.
    /// </summary>
    public override string ToString ()
    {
        return string.Format ("ResponseCode:{0}  State:{1}\nMessage{2}", RetCode, State, Reason);
    }
}
