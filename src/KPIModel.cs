/*
 * Collects per-play statistics as counters and flags. ToString renders a subset of them as
 * multi-line Japanese text, one "label:value" line per entry, ending with the average of
 * InChuckerHistories and the maximum damage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// The two ball totals are uint while the other counters are int. DontChucker and DontUseSkill
/// start as true and MaxRare starts at 1; every other field starts at zero, false or empty.
/// </summary>
public class KPIModel
{
    /// <summary>
    /// 総発射数
    /// </summary>
    public uint TotalShootedBallCount = 0;
    /// <summary>
    /// チャッカーに入った総数
    /// </summary>
    public uint TotalInChuckerCount = 0;
    /// <summary>
    /// ターン中にチャッカーに入った総数
    /// </summary>
    public uint TotalInChuckerCountInTurn = 0;
    /// <summary>
    /// チャッカーに玉をいれないクリア
    /// </summary>
    public bool DontChucker = true;
    /// <summary>
    /// ターン内に入れた最大玉数
    /// </summary>
    public int MaxTotalInChuckerCountInTurn = 0;
    /// <summary>
    /// 墓石破壊数
    /// </summary>
    public int BreakedGraveStoneCount = 0;
    /// <summary>
    /// フィーバー数
    /// </summary>
    public int FeverCount = 0;
    /// <summary>
    /// スキルを使わないクリア
    /// </summary>
    public bool DontUseSkill = true;
    /// <summary>
    /// ボックス破壊数
    /// </summary>
    public int BreakedBoxCountInTurn = 0;
    /// <summary>
    /// フィーバー中にクリアしたか
    /// </summary>
    public bool ClearInFever = false;
    /// <summary>
    /// 最大レア度
    /// </summary>
    public int MaxRare = 1;
    /// <summary>
    /// クリティカルヒットしたか
    /// </summary>
    public bool CriticalHit = false;
    /// <summary>
    /// 墓石を作ったか
    /// </summary>
    public bool IsCreatedGraveStone = false;
    /// <summary>
    /// スキルを使用した回数
    /// </summary>
    public int UseSkillCount = 0;
    /// <summary>
    /// 経過ターン数
    /// </summary>
    public int ElapsedGameTurn = 0;
    /// <summary>
    /// チャッカーに入った数の履歴
    /// </summary>
    public List<int> InChuckerHistories = new List<int>();
    /// <summary>
    /// 最大玉所持数
    /// </summary>
    public int MaxHaveBallCount = 0;
    /// <summary>
    /// 最大ダメージ数
    /// </summary>
    public int MaxDamageValue = 0;
    /// <summary>
    /// サポート回数
    /// </summary>
    public int SupportCount = 0;
    /// <summary>
    /// フィールドに効果があるスキル発動回数
    /// </summary>
    public int ExecFieldAbilityCount = 0;

    /// <summary>
    /// KPI情報を文字列で取得
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        // TotalInChuckerCountInTurn, SupportCount and ExecFieldAbilityCount are not written out.
        // Every other field gets one line, and booleans print as True or False.
        StringBuilder builder = new StringBuilder();
        builder.AppendFormat("総発射量:{0}\n", this.TotalShootedBallCount);
        builder.AppendFormat("チャッカーに入った玉数:{0}\n", this.TotalInChuckerCount);
        builder.AppendFormat("チャッカーに玉を入れない:{0}\n", this.DontChucker);
        builder.AppendFormat("スキルを使わない:{0}\n", this.DontUseSkill);
        builder.AppendFormat("最大レア度:{0}\n", this.MaxRare);
        builder.AppendFormat("ターン内に入れた最大玉数:{0}\n", this.MaxTotalInChuckerCountInTurn);
        builder.AppendFormat("墓石を壊した数:{0}\n", this.BreakedGraveStoneCount);
        builder.AppendFormat("フィーバー数:{0}\n", this.FeverCount);
        builder.AppendFormat("箱破壊数:{0}\n", this.BreakedBoxCountInTurn);
        builder.AppendFormat("フィーバー中クリア:{0}\n", this.ClearInFever);
        builder.AppendFormat("クリティカルした？:{0}\n", this.CriticalHit);
        builder.AppendFormat("墓石ができた？:{0}\n", this.IsCreatedGraveStone);
        builder.AppendFormat("スキルを使用したか？:{0}\n", this.UseSkillCount);
        builder.AppendFormat("経過ターン:{0}\n", this.ElapsedGameTurn);
        builder.AppendFormat("最大玉所持数:{0}\n", this.MaxHaveBallCount);
        // Average throws on an empty sequence, so the empty case prints 0 instead. Otherwise the
        // int cast truncates the mean: histories 3, 4 and 4 average about 3.67 and print as 3.
        if (0 < this.InChuckerHistories.Count)
        {
            builder.AppendFormat("平均玉数:{0}\n", (int)this.InChuckerHistories.Average());
        }
        else
        {
            builder.AppendFormat("平均玉数:{0}\n", 0);
        }
        builder.AppendFormat("最大ダメージ:{0}\n", this.MaxDamageValue);

        return builder.ToString();
    }
}
