/// <summary>
/// ミッション関連の定数
/// </summary>
public static class EventMapConstant
{
    /// <summary>
    /// ミッションのテーブルタイプ (mission_table_type)
    /// 1:デイリー 2:ランクアップ 3:イベント
    /// </summary>
    public enum RequestMissionType
    {
        MISSION = 1,
        EVENT_MISSION = 2,
        EVENT_DUNGEON = 3,
        HAPPENING = 4,
    }

    /// <summary>
    /// ミッションの状態 (state_type)
    /// </summary>
    public enum QuestMissionState
    {
        /// <summary>達成済みで未報告</summary>
        Achieve = 1,
        /// <summary>報告済み</summary>
        Cleared = 2,
    }
}
