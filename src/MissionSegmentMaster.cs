using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 距離とメッセージを持つマスターデータ
/// </summary>
public class MissionSegmentMaster
{
    /// <summary>
    /// 距離
    /// </summary>
    /// <value>The segment.</value>
	public int Segment { get; private set; }
	/// <summary>
	/// メッセージの文字列
	/// </summary>
	/// <value>The text.</value>
	public string Text { get; private set; }

    /// <summary>
    /// マスタデータを初期化
    /// </summary>
    /// <param name="dict">Dict.</param>
    public void ConvertToModel(System.Collections.IDictionary dict)
	{
		// Each row pairs a distance threshold with the text shown for it. The row order comes from
		// the caller.
		Segment = WWWReceivedBaseModel.GetInteger(dict, "segment");
		Text = WWWReceivedBaseModel.GetString(dict, "text");
	}
}
