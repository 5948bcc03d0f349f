/// <summary>
/// ダンジョン制限マスター
/// </summary>
public class DungeonLimitMaster
{
    /// <summary>
    /// LimitType の値. 1 (Limit) と 2 (Must) は編成制限
    /// </summary>
    public enum eLimitType
    {
        /// <summary>回復薬 (コンティニュー) 制限</summary>
        OnlyParts = 3,
    }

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
