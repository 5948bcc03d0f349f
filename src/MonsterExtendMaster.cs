/// <summary>
/// Monster extend master.
/// </summary>
public class MonsterExtendMaster
{
    /// <summary>
    /// This maps a monster to the graphic and the index inside its sheet.
    /// </summary>
    public int MonsterId;
    public int GraphicId;
    public int SheetIndex;
}
