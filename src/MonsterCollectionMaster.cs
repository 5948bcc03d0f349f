using System.Collections.Generic;

/// <summary>
/// 図鑑 : 一度でも手に入れたモンスターのマスターID一覧 (mc.bin)
/// </summary>
public class MonsterCollectionMaster
{
    public List<int> MonsterMastersIds = new List<int>();
}
