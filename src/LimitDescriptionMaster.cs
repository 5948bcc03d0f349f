/// <summary>
/// 難易度説明文マスター
/// </summary>
public class LimitDescriptionMaster
{
    /// <summary>
    /// A plain settable record with no validation on any property.
    /// </summary>
    public int DungeonType { get; set; }

    public int AreaMastersId { get; set; }

   public string Description { get; set; }
}
