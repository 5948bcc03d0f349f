/*
 * Describes one store campaign. It holds banner, title, button text, description, product ID and
 * price, links to the campaign target and stone sale masters, and open and close times. The
 * setters are private, so ConvertToModel fills them from a received dictionary by snake_case key.
 * It uses GetString for text, GetInteger for numbers and GetDateTime for the two times. Until it
 * runs, strings are null, numbers zero and both times DateTime.MinValue.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ストアのキャンペーンマスタークラス
/// </summary>
public class StoreCampaignMaster : IJsonModel
{
    /// <summary>テーブル名</summary>
    public const string TableName = "store_campaign_masters";

    public StoreCampaignMaster()
    {
    }

    /// <summary>
    /// ID
    /// </summary>
    public int Id { get; private set; }
    /// <summary>
    /// バナー画像のURL
    /// </summary>
    public string BannerUrl { get; private set; }
    /// <summary>
    /// タイトル
    /// </summary>
    public string Title { get; private set; }
    /// <summary>
    /// ボタン名
    /// </summary>
    public string ButtonText { get; private set; }
    /// <summary>
    /// 説明
    /// </summary>
    public string Description { get; private set; }
    /// <summary>
    /// 商品ID
    /// </summary>
    public string ProductId { get; private set; }
    /// <summary>
    /// 価格
    /// </summary>
    public int Price { get; private set; }
    /// <summary>
    /// キャンペーン目標マスタの外部キー
    /// </summary>
    public int CampaignTargetMastersId { get; private set; }
    /// <summary>
    /// ストーンセールマスタの外部キー
    /// </summary>
    public int StoneSaleMastersId { get; private set; }
    /// <summary>
    /// セールOPEN時間
    /// </summary>
    public DateTime OpenDatetime { get; private set; }
    /// <summary>
    /// セールCLOSE日時
    /// </summary>
    public DateTime CloseDatetime { get; private set; }

    #region implements IJsonModel
    /// <summary>
    /// Overwrites all eleven properties on each call, so a reused instance reflects only the latest
    /// dictionary.
    /// </summary>
    public void ConvertToModel(IDictionary dict)
    {
        Id = WWWReceivedBaseModel.GetInteger(dict, "id");
        BannerUrl = WWWReceivedBaseModel.GetString(dict, "banner_url");
        Title = WWWReceivedBaseModel.GetString(dict, "title");
        ButtonText = WWWReceivedBaseModel.GetString(dict, "button_text");
        Description = WWWReceivedBaseModel.GetString(dict, "description");
        // ProductId is read as a string, unlike the integer master IDs in this record.
        ProductId = WWWReceivedBaseModel.GetString(dict, "product_id");
        Price = WWWReceivedBaseModel.GetInteger(dict, "price");
        CampaignTargetMastersId = WWWReceivedBaseModel.GetInteger(dict, "campaign_target_masters_id");
        StoneSaleMastersId = WWWReceivedBaseModel.GetInteger(dict, "stone_sale_masters_id");
        OpenDatetime = WWWReceivedBaseModel.GetDateTime(dict, "open_datetime");
        CloseDatetime = WWWReceivedBaseModel.GetDateTime(dict, "close_datetime");
    }
    #endregion
}
