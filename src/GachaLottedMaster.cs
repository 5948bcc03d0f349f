/// <summary>
/// 一度引いたチケットガチャ
/// </summary>
public class GachaLottedMaster
{
    /// <summary>
    /// ガチャマスターのID
    /// </summary>
    public int ID;
}
