/*
 * Holds one merge record: a base and a material monster ID, a cost and a result monster ID, each
 * tied to a CSV column by index and header. It also holds text, feeling and correction integers
 * that carry no CSV mapping, and two timestamps that are CSV-mapped but kept out of XML output.
 */
using System;
using CSV;
using System.Xml.Serialization;

/*
 * 合体マスター
 */
public class CoupleMaster
{
    [CSVAttribute(1, "id")]
    public int ID;

    /// <summary>
    /// The header names the base monster while the field says left; the material monster is the
    /// right side.
    /// </summary>
    [CSVAttribute(2, "base_monster_masters_id")]
    public int LeftMonsterID;

    [CSVAttribute(3, "material_monster_masters_id")]
    public int RightMonsterID;

    [CSVAttribute(4, "cost")]
    public int Price;

    [CSVAttribute(5, "result_monster_masters_id")]
    public int ChildMonsterID;

    public int LeftMonsterTextID;
    public int LeftFeelingID;

    public int RightMonsterTextID;
    public int RightFeelingID;
    public int RightPositiveTextID;
    public int RightPositiveFeelingID;
    public int RightNegativeTextID;
    public int RightNegativeFeelingID;

    public int CorrectionValue;


    /// <summary>
    /// XmlIgnore drops both timestamps from XML serialization, while their CSV columns 10 and 11
    /// stay mapped.
    /// </summary>
    [XmlIgnoreAttribute]
    [CSVAttribute(10, "modified")]
    public DateTime ModifiedDate;

    [XmlIgnoreAttribute]
    [CSVAttribute(11, "created")]
    public DateTime CreatedDate;
}
