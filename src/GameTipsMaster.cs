/*
 * Holds one in-game tip: its display text plus a dungeon type, a dungeon ID and lower and upper
 * player-rank bounds, all set through public setters.
 */
using CSV;

/// <summary>
/// ゲーム中Tipsマスタークラス
/// </summary>
public class GameTipsMaster
{
    /// <summary>ゲーム中TipsマスタークラスのID</summary>
    public int Id { get; set; }
    /// <summary>ダンジョンタイプ（GameManagerの定義に依存）</summary>
    public int DungeonType { get; set; }
    /// <summary>ダンジョンマスターのID</summary>
    public int DungeonMastersId { get; set; }
    /// <summary>プレイヤーランク下限</summary>
    public int LowerPlayerRank { get; set; }
    /// <summary>プレイヤーランク上限</summary>
    public int UpperPlayerRank { get; set; }
    /// <summary>表示テキスト</summary>
    public string Message { get; set; }

    /// <summary>
    /// The empty constructor leaves every number at 0 and Message null until they are set.
    /// </summary>
    public GameTipsMaster()
    {
    }
}
