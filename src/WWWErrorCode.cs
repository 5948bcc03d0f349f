/** WWWのエラー管理 */
class WWWErrorCode
{
    /** Error Code */
	public enum eErrorCode
    {
        Cancel = 0,
        /// <summary>
        /// Asset-loading failures are numbered 11 and 12, apart from Cancel.
        /// </summary>
        LoadAssetFailed = 11,
        LoadAssetAreaFailed = 12
    }
}
