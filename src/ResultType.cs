/// <summary>
/// HTTP通信結果: the name some requests read the success state under; it stands for eHttpState.Success.
/// </summary>
public static class ResultType
{
	public const eHttpState SUCCESS = eHttpState.Success;
}
