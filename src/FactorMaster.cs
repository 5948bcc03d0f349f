using System;

/// <summary>
/// ダメージ計算式に適用される要素
/// </summary>
[Serializable]
public sealed class FactorMaster
{
}
