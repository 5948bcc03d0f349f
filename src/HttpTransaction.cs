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

    /// <summary>
    /// RetCode is a string, so it is printed as is, with no number formatting.
    /// </summary>
    public override string ToString ()
    {
        return string.Format ("ResponseCode:{0}  State:{1}\nMessage{2}", RetCode, State, Reason);
    }
}
