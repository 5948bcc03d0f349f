/*
 * Holds the bonus-stage unlock status: a state flag, the stones consumed and the reset time.
 * Update refreshes all three together from the "gem_key" object of a parsed server response.
 */
using System;
using System.Collections;

/// <summary>
/// ボーナスゲームの解放状態
/// </summary>
public class BonusMaster {

    private int stone;
    private int state;
    /// <summary>
    /// Starts at the local time of construction until Update supplies a value from the server.
    /// </summary>
    private DateTime resetTime = DateTime.Now;

    /// <summary>
    /// ボーナスステージを開放するのに消費した基準オーブの合計個数
    /// </summary>
    public int Stone
    {
        get { return this.stone; }
        set { this.stone = value; }
    }

    /// <summary>
    /// ボーナスステージを解放できる状態か
    /// </summary>
    public int State
    {
        get { return this.state;}
        private set { this.state = value; }
    }
    /// <summary>
    /// ボーナスステージリセット時間を取得
    /// </summary>
    public DateTime ResetTime
    {
        get { return this.resetTime; }
        private set { this.resetTime = value; }
    }
    /// <summary>
    /// JSONから情報を更新
    /// </summary>
    /// <param name="root"></param>
    public void Update(IDictionary root)
    {
        var gemKey = WWWReceivedBaseModel.GetDictionary(root, "gem_key");
        // When the response has no "gem_key" object, all three values keep their previous contents
        // instead of being reset.
        if (gemKey != null)
        {
            this.state = WWWReceivedBaseModel.GetInteger(gemKey, "state");
            this.stone = WWWReceivedBaseModel.GetInteger(gemKey, "gem");
            this.resetTime = WWWReceivedBaseModel.GetDateTime(gemKey, "reset_time");
        }
    }
}
