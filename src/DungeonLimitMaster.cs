/// <summary>
/// ダンジョン制限マスター
/// </summary>
public class DungeonLimitMaster
{
    /// <summary>
    /// One entry-limit row, read from the dungeon-type lists in AllOtherMasters.
    /// </summary>
    public int DungeonType { get; set; }

    public int AreaMastersId { get; set; }

    public int ConditionId { get; set; }

    public int Upper { get; set; }

    public int Lower { get; set; }

    public int LimitType { get; set; }

    public int RequireNumber { get; set; }
}
