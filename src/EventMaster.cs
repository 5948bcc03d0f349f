/*
 * Plain record of one event's ID, area and open and close times.
 */
using System;

/// <summary>
/// イベントマスター
/// </summary>
public class EventMaster
{
    public int ID;
    public int AreaID;
    public DateTime OpenDate;
    public DateTime CloseDate;
}
