using System;

/// <summary>
/// アビリティマスター
/// </summary>
[Serializable]
public class AbilityModelMaster
{
    /// <summary>
    /// ID
    /// </summary>
    public int ID;

    /// <summary>
    /// アビリティの名前
    /// </summary>
    public string Name;

    /// <summary>
    /// アビリティの説明 (MonsterAbilityTextMasters のID)
    /// </summary>
    public int MessageID;

    /// <summary>
    /// アビリティの効力. 1つが1つのアビリティコンポーネントになる
    /// </summary>
    public AbilityParameterMaster[] Params;
}
