/*
 * Describes what one pack purchase hands out: stones, gold, mission points, tickets, a mail
 * message link, a receive limit and a raw monster-parameter string. The setters are private, so
 * ConvertToModel is the one member that fills the properties. It copies each value from a received
 * dictionary by its snake_case key through WWWReceivedBaseModel.
 */
using System.Collections.Generic;

/// <summary>
/// パック購入時のアイテム情報を保持したマスタークラス
/// </summary>
public class ItemPackMaster : IJsonModel
{
    /// <summary>テーブル名</summary>
    public const string TableName = "item_pack_masters";

    /// <summary>
    /// Until ConvertToModel runs, every integer reads 0 and MonsterParameter reads null.
    /// </summary>
    public ItemPackMaster(){}

    /// <summary>
    /// パックの内容を識別するID（テーブルのPKではない）
    /// </summary>
    public int Id { get; private set; }
    /// <summary>
    /// カテゴリ
    /// </summary>
    public int PackId { get; private set; }
    /// <summary>
    /// お知らせデータFK
    /// </summary>
    public int MailMessageMastersId { get; private set; }
    /// <summary>
    /// ストーン数
    /// </summary>
    public int StoneNum { get; private set; }
    /// <summary>
    /// G数
    /// </summary>
    public int GoldNum { get; private set; }
    /// <summary>
    /// ミッションポイント数
    /// </summary>
    public int MissionPointNum { get; private set; }
    /// <summary>
    /// チケットデータFK
    /// </summary>
    public int TikcetMastersId { get; private set; }
    /// <summary>
    /// チケット数
    /// </summary>
    public int TicketNum { get; private set; }
    /// <summary>
    /// モンスターパラメーターデータ
    /// </summary>
    public string MonsterParameter { get; private set; }
    /// <summary>
    /// 全配布制限
    /// </summary>
    public int ReceiveTime { get; private set; }

    #region implementation of the interface

    /// <summary>
    /// 受信したデータのシリアライズ結果を該当するフィールドにバインドする
    /// </summary>
    /// <param name="dict">受信したデータのシリアライズ結果</param>
    public void ConvertToModel(System.Collections.IDictionary dict)
    {
        // Each call assigns all ten properties, so reusing an instance replaces every value with
        // the new dictionary's.
        Id = WWWReceivedBaseModel.GetInteger(dict, "id");
        PackId = WWWReceivedBaseModel.GetInteger(dict, "pack_id");
        MailMessageMastersId = WWWReceivedBaseModel.GetInteger(dict, "mail_message_masters_id");
        StoneNum = WWWReceivedBaseModel.GetInteger(dict, "stone_num");
        GoldNum = WWWReceivedBaseModel.GetInteger(dict, "gold_num");
        MissionPointNum = WWWReceivedBaseModel.GetInteger(dict, "mission_point_num");
        // The key and the property share this spelling; the key must match the received field name
        // exactly to be read.
        TikcetMastersId = WWWReceivedBaseModel.GetInteger(dict, "tikcet_masters_id");
        TicketNum = WWWReceivedBaseModel.GetInteger(dict, "ticket_num");
        // The only value read with GetString; it is kept as unparsed text.
        MonsterParameter = WWWReceivedBaseModel.GetString(dict, "monster_parameter");
        ReceiveTime = WWWReceivedBaseModel.GetInteger(dict, "receive_time");
    }


    #endregion of the interface
}
