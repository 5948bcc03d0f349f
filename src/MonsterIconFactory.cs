/*
 * Loads monster icon sprite collections from asset bundles and sets icon sprites from them.
 * UpdateMonsterIcon reloads only when the icon entry's listed version differs from
 * loadedIconVersion. A reload clears the old collections, loads each bundled file from streaming
 * assets and then the versioned icon bundle, with a connection dialog shown throughout. BuildIcon
 * then searches the loaded collections for a monster's sprite.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MonsterIconFactory : AbstractFactory<MonsterIconFactory> {

    /// <summary>
    /// Dispose destroys only the sprite collection's object; a failed load leaves Collection null
    /// and Dispose then skips it.
    /// </summary>
    private class IconAsset : System.IDisposable {
        public GameObject Instance;
        public tk2dSpriteCollectionData Collection;

        public void Dispose() {
            
            if (Collection != null) Destroy(Collection.gameObject);
            Collection = null;
            Instance = null;
        }

    }

    /// <summary>
    /// Monster ID under which the icon bundle's version entry and local URL are looked up.
    /// </summary>
    private const int IconMonsterId = 999999;

    /// <summary>
    /// Shipped in the streaming assets folder and loaded with version 0, ahead of the listed
    /// bundle.
    /// </summary>
    private readonly string[] IconFileNames = new string[] {
        "mIcon01.unity3d",
        "mIcon02.unity3d",
    };

    /// <summary>
    /// Starts at -1 so the version check in UpdateMonsterIcon can trigger a load; a failed fallback
    /// load sets it back to -1.
    /// </summary>
    private int loadedIconVersion = -1;

    /// <summary>
    /// Kept in load order, which is the order BuildIcon searches, so an earlier collection wins
    /// when two hold the same sprite name.
    /// </summary>
    private List<IconAsset> collectionList = new List<IconAsset>();

    public IEnumerator UpdateMonsterIcon() {
        AssetListModel asset = AbstractManager<PlayerManager>.GetInstance().AssetVersion.GetMonsterAssetVersion(IconMonsterId);

         if (asset.Version != loadedIconVersion) {
             Clear();

             System.GC.Collect();

             List<AssetListModel> loadList = new List<AssetListModel>();

             foreach (string localFile in IconFileNames) {
                 AssetListModel localAsset = new AssetListModel();
                 localAsset.Url = localFile;
                 localAsset.Version = 0;
                 loadList.Add(localAsset);
             }

            AbstractManager<DialogManager>.GetInstance().ShowConnectionDialog(0.2f);

             foreach (AssetListModel local in loadList) {

                 string url = FileManager.GetStreamingPath() + local.Url;
                 // Yielding on each nested coroutine makes the loads run one after another.
                 yield return StartCoroutine( UpdateMonsterIconAssets(url, 0) );

             }

             string url1 = asset.Url;
             int version = asset.Version;
             // A listed version of 0 switches to the local URL for the icon ID, and the version
             // passed on stays 0.
             if (asset.Version == 0) {
                url1 = RequestURLTable.GetMonsterAssetLocalURL(IconMonsterId);
             }
             yield return StartCoroutine( UpdateMonsterIconAssets(url1, version) );

            AbstractManager<DialogManager>.GetInstance().HideConnectionDialog(null);
         }
    }

    /// <summary>
    /// Caching must be ready before LoadFromCacheOrDownload. A failure falls back to the local icon
    /// bundle, and an entry is added only when a sprite collection was loaded.
    /// </summary>
    private IEnumerator UpdateMonsterIconAssets( string url, int version ) {
        while (!Caching.ready) {
            yield return 0;
        }

        WWW www = WWW.LoadFromCacheOrDownload(url, version);
        yield return www;
        
        IconAsset icon = new IconAsset();

        if (string.IsNullOrEmpty(www.error)) {
            icon.Instance = Instantiate( www.assetBundle.mainAsset ) as GameObject;
            icon.Collection = icon.Instance.GetComponentInChildren<tk2dSpriteCollectionData>();
            www.assetBundle.Unload(false);
            www.Dispose();
        } else {
            url = RequestURLTable.GetMonsterAssetLocalURL( IconMonsterId );

            www.Dispose();

            www = WWW.LoadFromCacheOrDownload(url, 0);
            yield return www;

            if (string.IsNullOrEmpty(www.error)) {
                icon.Instance = Instantiate( www.assetBundle.mainAsset ) as GameObject;
                icon.Collection = icon.Instance.GetComponentInChildren<tk2dSpriteCollectionData>();
                www.assetBundle.Unload(false);
            }else{
                loadedIconVersion = -1;
            }

            www.Dispose();
        }

        if (icon.Collection != null) collectionList.Add( icon );
    }

    // アイコン用画像生成処理
    public bool BuildIcon( int monsterID, int sheetID, tk2dBaseSprite sprite) {
        bool result = false;

        int graphicID = AbstractManager<PlayerManager>.GetInstance().GetMonsterGraphicId(monsterID);
        // The sprite name is Ci_ plus the graphic ID; e.g. graphic 12 looks for Ci_12.
        string graphicName = string.Format( "Ci_{0}", graphicID);

        foreach ( IconAsset collect in collectionList ) {
            int spriteID = collect.Collection.GetSpriteIdByName( graphicName, -1 );
            if ( spriteID == -1 ) continue;
            result = true;
            sprite.SetSprite (collect.Collection, spriteID);
            break;
        }

        // When nothing matches, the first collection's Ci_1 sprite is shown but false is still
        // returned. With no collections, the sprite is left unchanged.
        if ( !result && collectionList.Count > 0 ) {
            sprite.SetSprite( collectionList[0].Collection, "Ci_1" );
        }

        return result;
    }

    public void Clear () {
        // Destroys each collection's object and empties the list; UpdateMonsterIcon calls this
        // before it reloads.
        foreach ( IconAsset tex in collectionList ) {
            tex.Dispose();
        }
        collectionList.Clear ();
    }

}
