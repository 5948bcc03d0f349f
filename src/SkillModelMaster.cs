using System;

/// <summary>
/// Skill model.
/// </summary>
[Serializable]
public class SkillModelMaster
{
    public const int ParameterCount = 3;

    /// <summary>
    /// ID
    /// </summary>
    public int ID;

    /// <summary>
    /// スキルの名前
    /// </summary>
    public string Name;

    /// <summary>
    /// スキルの説明
    /// </summary>
    public int MessageID;

    /// <summary>
    /// コスト
    /// </summary>
    public int Cost;

    /// <summary>
    /// スキルランク
    /// </summary>
    public int SkillRank;

    /// <summary>
    /// スキルの効力
    /// </summary>
    public SkillParameterModelMaster[] Params;

    public SkillModelMaster()
    {
        // All three parameter slots start as null and must be filled by the loader.
        this.Params = new SkillParameterModelMaster[ParameterCount];
    }
}
