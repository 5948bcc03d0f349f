/// <summary>
/// メールマスター
/// </summary>
public class MailMaster
{
    public int ID;
    public int Type;
    public string Title;
    public string Message;
}
