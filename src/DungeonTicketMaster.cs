/*
 * Holds one dungeon ticket definition, filled from a server dictionary by the constructor.
 * LimitType is stored as a plain int, not as an eLimitType value.
 */
using System.Collections;

public class DungeonTicketMaster
{
    public enum eLimitType
    {
        Count,
        TimeFromSec
    }
    public int Id;
    public int AreaType; //ダンジョンタイプ
    public int AreaMastersId; //ダンジョンマスターID 
    public int LimitType;
    public int LimitCount;

    public DungeonTicketMaster(IDictionary dict)
    {
        Id = WWWReceivedBaseModel.GetInteger(dict, "id");
        AreaType = WWWReceivedBaseModel.GetInteger(dict, "area_type");
        AreaMastersId = WWWReceivedBaseModel.GetInteger(dict, "area_masters_id");
        LimitType = WWWReceivedBaseModel.GetInteger(dict, "limit_type");
        // LimitCount comes from the limit_num key.
        LimitCount = WWWReceivedBaseModel.GetInteger(dict, "limit_num");
    }
}
