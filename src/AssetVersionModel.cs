/*
 * Keeps a local record of downloadable asset versions. Area images are stored in a list keyed by
 * area ID plus dungeon type, and monster assets in a serializable dictionary keyed by monster ID.
 * The setters add an entry when none matches and otherwise overwrite the first match in place.
 * SetMonsterAsset feeds a whole download response through SetMonsterAssetVersion. An unknown
 * monster ID yields a placeholder with version 0 and an empty URL instead of null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class AssetVersionModel
{
    public const string FileName = "av.bin";

    /// <summary>
    /// エリア画像のバージョン
    /// </summary>
    public class AreaAssetModel
    {
        public int ID;
        public int DungeonType;
        public int Version;
        public string URL;
    }
    List<AreaAssetModel> areaAssetVersionMasters = new List<AreaAssetModel>();
    public List<AreaAssetModel> AreaAssetVersionMasters
    {
        get { return this.areaAssetVersionMasters; }
        private set { this.areaAssetVersionMasters = value; }
    }
    public AreaAssetModel GetAreaAssetVersion(int areaId, int dungeonType)
    {
        // This is a linear scan of the list. If the same ID and dungeon type pair appears more
        // than once, only the first match in list order is returned, and a missing pair returns
        // null.
        var assets = this.areaAssetVersionMasters.Where(a => a.DungeonType == dungeonType && a.ID == areaId).ToArray();
        return (assets != null && 0 < assets.Length) ? assets[0] : null;
    }
    public void SetAreaAssetVersion(int areaId, int areaType, int assetVersion, string url)
    {
        var assets = this.areaAssetVersionMasters.Where(a => a.ID == areaId && a.DungeonType == (int)areaType).ToArray();
        if (assets == null || assets.Length == 0)
        {
            // 存在しない場合、追加
            var a = new AreaAssetModel();
            a.ID = areaId;
            a.Version = assetVersion;
            a.DungeonType = (int)areaType;
            a.URL = url;
            this.areaAssetVersionMasters.Add(a);
        }
        else
        {
            // 存在する場合、更新
            assets[0].Version = assetVersion;
            assets[0].URL = url;
        }
    }

    /// <summary>
    /// モンスターごとのアセット情報
    /// </summary>
    SerializableDictionary<int, AssetListModel> monsterAssetVersions = new SerializableDictionary<int, AssetListModel>();
    public SerializableDictionary<int, AssetListModel> MonsterAssetVersions
    {
        get { return this.monsterAssetVersions; }
        set { this.monsterAssetVersions = value; }
    }
    public void SetMonsterAssetVersion(int monsterId, AssetListModel asset)
    {
        if (this.monsterAssetVersions.ContainsKey(monsterId))
        {
            this.monsterAssetVersions[monsterId] = asset;
        }
        else
        {
            this.monsterAssetVersions.Add(monsterId, asset);
        }
    }
    public AssetListModel GetMonsterAssetVersion(int monsterId)
    {
        if (!this.monsterAssetVersions.ContainsKey(monsterId)) {
            // The placeholder is built fresh on each call and is never stored, so changing it does
            // not alter the dictionary.
            return new AssetListModel
            {
                ID = 100001,
                Url = string.Empty,
                Version = 0
            };
        }

        return this.monsterAssetVersions[monsterId];
    }
    public void SetMonsterAsset(MonsterAssetDownloadReceived r)
    {
        foreach (var asset in r.AssetList)
        {
            // Each asset is keyed by its own ID, so a later item with the same ID in the list
            // overwrites an earlier one.
            this.SetMonsterAssetVersion(asset.ID, asset);
        }
    }
}
