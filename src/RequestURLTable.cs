/*
 * Static helpers that build asset and data paths from IDs and the runtime platform.
 */
using UnityEngine;

public class RequestURLTable
{

	public static string GetAreaList()
	{
		return "AreaList.txt";
	}

	public static string GetAssetBundleURL(string assetName){
		// The platform name and the asset name are joined with no separator between them.
		return ApplicationManager.RuntimePlatformName () + assetName;
	}

    public static AssetListModel GetMonsterAssetURL(int monsterID)
    {
        AssetListModel mmodel = AbstractManager<PlayerManager>.GetInstance().AssetVersion.GetMonsterAssetVersion(monsterID);
        // マスターチェックなどによるエラー回避(最終手段)
        if (mmodel == null)
        {
            // When the ID has no version entry, the entry for ID 100001 is returned instead. The
            // result can still be null if that entry is absent too.
            mmodel = AbstractManager<PlayerManager>.GetInstance().AssetVersion.GetMonsterAssetVersion(100001);
        }
        return mmodel;
    }

    public static string GetMonsterAssetLocalURL(int monsterID)
    {
        // Example: monsterID 25 gives the streaming path followed by "m25.unity3d".
        string monsterFilePath = FileManager.GetStreamingPath()
            + "m" + monsterID + ".unity3d";
        return monsterFilePath;
    }



	/// <summary>
	/// ダンジョン情報取得。
	/// </summary>
	/// <returns>The dungeon data path.</returns>
	/// <param name="areaID">Area ID.</param>
	/// <param name="dungeonID">Dungeon ID.</param>
	/// <param name="variationID">Variation ID.</param>
	public static string GetDungeonDataURL(int areaID, int dungeonID, int variationID){
		// Built from dungeonID and variationID, each zero-padded to at least two digits: 3 and 7
		// give "Dungeon/dungeon_03_07", while 120 stays "120".
		return string.Format ("Dungeon/dungeon_{0:00}_{1:00}", dungeonID, variationID);
	}
}
