/*
 * Describes one gacha event: its cost for single and multi pulls, including first-time costs, the
 * number of draws per multi pull, banner, description, campaign target, open and close times, and
 * visibility. ConvertToModel copies every value from one server dictionary into the backing
 * fields. The properties have private or no setters, so callers can only read them.
 */
using System;
using System.Collections;

/// <summary>
/// ガチャマスター
/// </summary>
public class GachaEventMaster
{
    /// <summary>
    /// Numbering starts at 1, so a value of 0 matches no member.
    /// </summary>
    public enum eGachaType
    {
        Mission = 1,
        Rare = 2,
        Friend = 3,
        Ticket = 4,
    }

    private int id;
    public int ID { get { return id; } private set { id = value; } }

    private int spend_type;
    /// <summary>
    /// 1=MP
    /// 2=石
    /// 3=フレンド
    /// </summary>
    public int Type { get { return spend_type; } private set { spend_type = value; } }

    private int spend_value_single;
    /// <summary>
    /// 使用MP(1回)
    /// </summary>
    public int SpendSingle { get { return spend_value_single; } private set{ spend_value_single = value; } }

    private int first_spend_value_single;
    /// <summary>
    /// 1回目の使用MP
    /// </summary>
    public int FirstSpendSingle { get { return first_spend_value_single; } private set { first_spend_value_single = value; } }

    private int spend_value_continuity;
    /// <summary>
    /// 使用MP(連続)
    /// </summary>
    public int SpendContinuity { get { return spend_value_continuity; } private set { spend_value_continuity = value; } }

    /// <summary>
    /// Filled from the first_spend_value_continuity key.
    /// </summary>
    private int first_spend_continuity;
    /// <summary>
    /// ガチャ連続10回目以降の使用する通貨
    /// </summary>
    public int FirstSpendContinuity { get { return first_spend_continuity; } private set { first_spend_continuity = value; } }

    private int continuity_lottery_count;
    /// <summary>
    /// 連続ガチャの回数
    /// </summary>
    public int LotteryCount { get { return continuity_lottery_count; } private set { continuity_lottery_count = value; } }

    private string url;
    /// <summary>
    /// バナー画像
    /// </summary>
    public string BannerURL { get { return url; } private set { url = value; } }

    private DateTime open_datetime;
    /// <summary>
    /// 開始日時
    /// </summary>
    public DateTime OpenDate { get { return open_datetime; } private set { open_datetime = value; } }

    private DateTime close_datetime;
    /// <summary>
    /// 終了日時
    /// </summary>
    public DateTime CloseDate { get { return close_datetime; } private set { close_datetime = value; } }

    private int viewable_flag;
    /// <summary>
    /// 1=表示
    /// 0=非表示
    /// </summary>
    public int IsViewable { get { return viewable_flag; } private set { viewable_flag = value; } }

    /// <summary>
    /// Starts empty, and ConvertToModel replaces it with whatever the description key yields.
    /// Description and CampaignTargetMastersId have no setter, so only direct field writes change
    /// them.
    /// </summary>
    private string description = string.Empty;
    /// <summary>
    /// ガチャの説明文
    /// </summary>
    public string Description { get { return description; } }

    private int campaign_target_masters_id = 0;
    /// <summary>
    /// 運営キャンペーンのターゲット
    /// </summary>
    public int CampaignTargetMastersId { get { return campaign_target_masters_id; } }

    /// <summary>
    /// Every field is overwritten on each call, so reusing an instance fully replaces the previous
    /// event.
    /// </summary>
    public void ConvertToModel(IDictionary dict)
    {
        id = WWWReceivedBaseModel.GetInteger(dict, "id");
        spend_type = WWWReceivedBaseModel.GetInteger(dict, "spend_type");
        spend_value_single = WWWReceivedBaseModel.GetInteger(dict, "spend_value_single");
        first_spend_value_single = WWWReceivedBaseModel.GetInteger(dict, "first_spend_value_single");
        spend_value_continuity = WWWReceivedBaseModel.GetInteger(dict, "spend_value_continuity");
        first_spend_continuity = WWWReceivedBaseModel.GetInteger(dict, "first_spend_value_continuity");
        continuity_lottery_count = WWWReceivedBaseModel.GetInteger(dict, "continuity_lottery_count");
        description = WWWReceivedBaseModel.GetString(dict, "description");
        url = WWWReceivedBaseModel.GetString(dict, "url");
        campaign_target_masters_id = WWWReceivedBaseModel.GetInteger(dict, "campaign_target_masters_id");
        open_datetime = WWWReceivedBaseModel.GetDateTime(dict, "open_datetime");
        close_datetime = WWWReceivedBaseModel.GetDateTime(dict, "close_datetime");
        viewable_flag = WWWReceivedBaseModel.GetInteger(dict, "viewable_flag");
    }
}
