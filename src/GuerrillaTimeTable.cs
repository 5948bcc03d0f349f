/*
 * Plain record of one guerrilla event day, with separate open and close times for each of six
 * groups, A to F.
 */
using System;

/// <summary>
/// ゲリライベントタイムテーブル
/// </summary>
public class GuerrillaTimeTable
{
    public int ID;
    public DateTime Date;       // 開催日
    public DateTime GroupAOpen;
    public DateTime GroupBOpen;
    public DateTime GroupCOpen;
    public DateTime GroupDOpen;
    public DateTime GroupEOpen;
    public DateTime GroupFOpen;
    public DateTime GroupAClose;
    public DateTime GroupBClose;
    public DateTime GroupCClose;
    public DateTime GroupDClose;
    public DateTime GroupEClose;
    public DateTime GroupFClose;
}
