using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ダンジョン継続レスポンスモデル
/// </summary>
public class GetDungeonContinueReceived : WWWReceivedBaseModel
{
    /// <summary>
    /// 引かれたストーンの数
    /// </summary>
    private int stone;
    /// <summary>
    /// 引かれたストーンの数
    /// </summary>
    /// <returns>The player stone.</returns>
    public int PlayerStone { get { return stone; } }

    /// <summary>
    /// Only "stone" is read; any other key in the continue response is ignored.
    /// </summary>
    protected override void ConvertToModel(IDictionary body)
    {
        this.stone = GetInteger(body, "stone");
    }
}
