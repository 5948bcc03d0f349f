using System;

/// <summary>
/// フィールドアビリティマスター : エリアにかかるアビリティ
/// </summary>
[Serializable]
public class FieldAbilityMaster
{
    /// <summary>
    /// ID
    /// </summary>
    public int ID;

    /// <summary>
    /// 説明文
    /// </summary>
    public string Description;

    /// <summary>
    /// エリアタイプ (eDungeonTypeMaster)
    /// </summary>
    public int AreaType;

    /// <summary>
    /// エリアマスターID
    /// </summary>
    public int AreaMastersId;

    /// <summary>
    /// 対象属性
    /// </summary>
    public int TargetAttribute;

    /// <summary>
    /// 属性レベル
    /// </summary>
    public int AttributeLevel;

    /// <summary>
    /// 効果
    /// </summary>
    public AbilityModelMaster Ability;
}
