using CSV;

/// <summary>
/// 進化先のモンスターマスター情報
/// </summary>
public class EvolutionMaster
{
    /// <summary>
    /// 素材モンスターの数(現在は5体固定)
    /// </summary>
    public const int MaterialCount = 5;

    /// <summary>
    /// 進化前のモンスターのマスタＩＤ
    /// </summary>
    [CSVAttribute(0, "base_monster_mastesrs_id")]
    public int BaseMonsterId;

    /// <summary>
    /// 進化先モンスター
    /// </summary>
    [CSVAttribute(1, "result_monster_masters_id")]
    public int EvolutionMonsterId;

    /// <summary>
    /// 進化に必要なＧ
    /// </summary>
    [CSVAttribute(2,"cost")]
    public int Price;

    /// <summary>
    /// 進化に必要なモンスター(1)
    /// </summary>
    [CSVAttribute(10, "material_monster_masters_id_01")]
    public int Material1;

    /// <summary>
    /// 進化に必要なモンスター(2)
    /// </summary>
    [CSVAttribute(11, "material_monster_masters_id_02")]
    public int Material2;

    /// <summary>
    /// 進化に必要なモンスター(3)
    /// </summary>
    [CSVAttribute(12, "material_monster_masters_id_03")]
    public int Material3;

    /// <summary>
    /// 進化に必要なモンスター(4)
    /// </summary>
    [CSVAttribute(13, "material_monster_masters_id_04")]
    public int Material4;

    /// <summary>
    /// 進化に必要なモンスター(5)
    /// </summary>
    [CSVAttribute(14, "material_monster_masters_id_05")]
    public int Material5;
}
