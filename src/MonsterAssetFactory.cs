/*
 * Loads a monster's asset bundle in a coroutine and passes the callback an instantiated, inactive
 * GameObject on the UpperBG layer. The sources are tried in order: the static bundle cache, the
 * local URL, the remote URL with its listed version, the local asset of monster 1, and last an
 * empty object named dummy. Each download step waits on a flag that its WWW completion handler
 * clears. LoadMonsterAsset starts this task on the factory instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MonsterAssetFactory : AbstractFactory<MonsterAssetFactory> {

    public delegate void OnLoadedMonsterAssetEvent(GameObject asset);

    /// <summary>
    /// Shared by all calls and keyed by monster ID. Only the local step adds to it, and only when
    /// isCached is true; CacheClear empties it.
    /// </summary>
    private static Dictionary<int, AssetBundle> cachedAssetBundles = new Dictionary<int, AssetBundle>();

    public static IEnumerator LoadMonsterAssetTask(int monsterId, OnLoadedMonsterAssetEvent loadMonsterEvent, bool isCached = false) {
        GameObject monsterAsset = null;

        // A cached bundle skips every download step, and its main asset is instantiated again on
        // each call.
        if (cachedAssetBundles.ContainsKey(monsterId))
        {        
            monsterAsset = Instantiate(cachedAssetBundles[monsterId].mainAsset) as GameObject;
            monsterAsset.SetActive(false);
        }
        else
        {
            // まずローカルです
            {
                // The handler closure clears isWait, and the loop below yields once per frame
                // until it does.
                bool isWait = true;
                string localURL = RequestURLTable.GetMonsterAssetLocalURL(monsterId);
                WWWClient localClient = new WWWClient();
                localClient.RequestURL = localURL;

                localClient.OnFinishedWWWHandler = (HttpTransaction tr, WWW www) => {
                    isWait = false;

                    if (tr.State == HttpTransaction.eState.Success) {
                        monsterAsset = Instantiate(www.assetBundle.mainAsset) as GameObject;
                        monsterAsset.SetActive(false);

                        // Keeping the bundle loaded lets later calls reuse it; otherwise
                        // Unload(false) frees the bundle but leaves the instantiated object alive.
                        if (isCached)
                        {
                            cachedAssetBundles.Add(monsterId, www.assetBundle);
                        }
                        else
                        {
                            www.assetBundle.Unload(false);
                        }                          
                    }

                    www.Dispose();
                };
                // ダウンロードリクエスト！！
                AbstractManager<WWWManager>.GetInstance().RequestDownloadOrCache(localClient, 0);

                // 待ち待ち
                while (isWait) yield return 0;
            }

            // ダウンロードできていないならダウンロードします。
            if (monsterAsset == null) {
                // Runs only when the local step produced nothing. The asset list entry gives both
                // the URL and the version passed to RequestDownloadOrCache.
                bool isWait = true;
                WWWClient client = new WWWClient();
                AssetListModel list = RequestURLTable.GetMonsterAssetURL(monsterId);
                client.RequestURL = list.Url;
                Debug.Log(list.Url);
                isWait = true;
                client.OnFinishedWWWHandler = (HttpTransaction tr, WWW www) => {
                    isWait = false;

                    if (tr.State == HttpTransaction.eState.Success) {
                        monsterAsset = Instantiate(www.assetBundle.mainAsset) as GameObject;
                        monsterAsset.SetActive(false);
                        // Remote bundles are always unloaded, so isCached has no effect on this
                        // path.
                        www.assetBundle.Unload(false);
                    }

                    www.Dispose();
                };
                // ダウンロードリクエスト！！
                AbstractManager<WWWManager>.GetInstance().RequestDownloadOrCache(client, list.Version);

                // 待ち待ち
                while (isWait) yield return 0;
            }

            // ここまでして取れない場合は、ID1のローカルアセットで代用する（それも無理ならダミー）
            if (monsterAsset == null) {
                bool isWait = true;
                string url = RequestURLTable.GetMonsterAssetLocalURL(1);
                WWWClient unknownClient = new WWWClient();
                unknownClient.RequestURL = url;

                unknownClient.OnFinishedWWWHandler = (HttpTransaction unTr, WWW unWWW) => {
                    isWait = false;

                    if (unTr.State == HttpTransaction.eState.Success) {
                        monsterAsset = Instantiate(unWWW.assetBundle.mainAsset) as GameObject;
                        monsterAsset.SetActive(false);
                        unWWW.assetBundle.Unload(false);
                    } else {
                        // When even the fallback fails, an empty inactive object keeps
                        // monsterAsset non-null for the layer change and the callback.
                        monsterAsset = new GameObject("dummy");
                        monsterAsset.SetActive(false);
                    }

                    unWWW.Dispose();            
                };
                // ダウンロードリクエスト！！
                AbstractManager<WWWManager>.GetInstance().RequestDownloadOrCache(unknownClient, 0);

                // 待ち待ち
                while (isWait) yield return 0;
            }
        }

        // アセットにレイヤーをセットする
        monsterAsset.ChangeLayer(LayerMask.NameToLayer("UpperBG"));

        // 元関数に返す
        loadMonsterEvent(monsterAsset);
    }


    /// <summary>
    /// Unload(false) keeps monsters that were already instantiated. The cache is then emptied,
    /// unreferenced assets are released and a garbage collection runs.
    /// </summary>
    public static void CacheClear() {
        foreach(AssetBundle bundle in cachedAssetBundles.Values) {
            bundle.Unload(false);
        }
        cachedAssetBundles.Clear();

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// isCached keeps its default of false, so bundles loaded through here are never added to the
    /// cache.
    /// </summary>
    public static void LoadMonsterAsset(int monsterId, OnLoadedMonsterAssetEvent loadMonsterEvent) {
        MonsterAssetFactory factory = AbstractFactory<MonsterAssetFactory>.GetInstance();
        factory.StartCoroutine(LoadMonsterAssetTask(monsterId, loadMonsterEvent));
    }
}
