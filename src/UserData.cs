/// <summary>
/// 端末に保存するユーザーの認証情報 (ud.bin)
/// </summary>
public class UserData
{
    /// <summary>
    /// サーバーのユーザーID. -1 はまだアカウントが無いことを表す
    /// </summary>
    public int UID = -1;

    /// <summary>
    /// 認証キー
    /// </summary>
    public string AuthKey;
}
