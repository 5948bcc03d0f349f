/*
 * Downloads a dungeon's area layout as an asset bundle, then loads the monster prefabs its waves
 * use, and keeps both for the battle that follows. LoadAreaLayoutData fetches the bundle through
 * the WWW manager, releases the previous dungeon, instantiates the layout, Lower, Upper and
 * optional BGM objects into a shared container, and hides them. LoadEnemyGraphicTask then walks
 * the normal and bonus waves and records each loaded prefab with its monster ID. A successful
 * layout load also releases the loaded monsters, so the layout must be loaded before the monsters.
 * Each load clears a success flag when it starts and sets it only when it finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DungeonFactory : AbstractFactory<DungeonFactory>
{
    // Inner Class
    private class DungeonLayoutContainer
    {
        public GameObject Upper;
        public GameObject Lower;
        public GameObject Layout;
        public GameObject BGM;

        /// <summary>
        /// Destroys each layer that is set and skips null ones, such as BGM from a bundle without
        /// it; the fields are not reset afterwards.
        /// </summary>
        public void Clear()
        {
            if( this.Upper != null ) GameObject.Destroy( this.Upper );
            if( this.Lower != null ) GameObject.Destroy( this.Lower );
            if( this.Layout != null ) GameObject.Destroy( this.Layout );
            if( this.BGM != null ) GameObject.Destroy( this.BGM );
        }

        /// <summary>
        /// Layout, Lower and Upper must all be set before this runs, because only BGM is checked
        /// for null.
        /// </summary>
        public void Off()
        {
            Layout.SetActive( false );
            Lower.SetActive( false );
            Upper.SetActive( false );
            if (this.BGM != null) this.BGM.SetActive(false);
            // The built layers outlive the change to the game scene, which reads them; Clear destroys them.
            foreach (GameObject layer in new[] { Layout, Lower, Upper, BGM }) if (layer != null) Object.DontDestroyOnLoad(layer);
        }
    }


    // Field
    GetDungeonDataReceived activeDungeon;
    /// <summary>
    /// Created once and reused; loads and releases change its fields rather than replacing it.
    /// </summary>
    DungeonLayoutContainer dungeonLayoutContainer = new DungeonLayoutContainer();
    /// <summary>
    /// This flag and the one below can be polled once their coroutines end.
    /// </summary>
    private bool isLoadAreaLayoutSuccess;
    private bool isLoadMonstersSuccess;

    /// <summary>
    /// Holds one entry per monster occurrence, in load order: normal rounds first, then bonus
    /// rounds. The same ID can appear more than once.
    /// </summary>
    private List<KeyValuePair<int, GameObject>> loadedMonsterPrefabs = new List<KeyValuePair<int, GameObject>>();



    // Gimmick
    private GameObject gimmickInstance;

    // Property
    public GetDungeonDataReceived ActiveDungeon
    {
        get { return this.activeDungeon; }
        set { this.activeDungeon = value; }
    }
    public GameObject AreaLayoutData { get { return dungeonLayoutContainer.Layout; } }
    public GameObject LowerHolder { get { return dungeonLayoutContainer.Lower; } }
    public GameObject UpperHolder { get { return dungeonLayoutContainer.Upper; } }
    public GameObject BGMHolder { get { return dungeonLayoutContainer.BGM; } }

    public List<KeyValuePair<int, GameObject>> LoadedMonsterPrefabs { get { return loadedMonsterPrefabs; } }

    public bool IsLoadAreaLayoutSuccess
    {
        get
        {
            return isLoadAreaLayoutSuccess;
        }
    }

    public bool IsLoadMonstersSuccess
    {
        get { return isLoadMonstersSuccess; }
    }

    /// <summary>
    /// Drops the active dungeon, destroys every loaded monster prefab and the layout layers, then
    /// asks Unity to unload assets that nothing references any more.
    /// </summary>
    public void ReleaseDungeonAndMonsters()
    {
        this.ActiveDungeon = null;

        foreach (var mob in loadedMonsterPrefabs)
            GameObject.Destroy(mob.Value);
        loadedMonsterPrefabs.Clear();

        dungeonLayoutContainer.Clear();
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Loads the prefab for each monster ID in turn, waiting for each load coroutine to finish and
    /// then for one frame. Normal-round monsters pass false as the last argument and bonus-round
    /// monsters pass true. A wave holding two monsters of ID 7 gives [7, 7], which means two load
    /// requests.
    /// </summary>
    public IEnumerator LoadEnemyGraphicTask( GetDungeonDataReceived dungeon )
    {
        AbstractManager<DialogManager>.GetInstance().ShowConnectionDialog(0f);

        isLoadMonstersSuccess = false;

        var monsterIDs = this.GetMonsterIDs(dungeon);
        yield return 0;

        for (int i = 0; i < monsterIDs.Count; i++)
        {
            yield return StartCoroutine( MonsterAssetFactory.LoadMonsterAssetTask( monsterIDs[i],
                (GameObject obj) => {
                    this.AddLoadedMonster(monsterIDs[i], obj);
                }, false ) );
            yield return 0;
        }

        monsterIDs = this.GetBonusMonsterIDs(dungeon);
        for (int i = 0; i < monsterIDs.Count; i++)
        {
            yield return StartCoroutine( MonsterAssetFactory.LoadMonsterAssetTask( monsterIDs[i],
                (GameObject obj) => {
                    this.AddLoadedMonster(monsterIDs[i], obj);
                }, true ) );
            yield return 0;
        }

        // キャッシュクリア
        MonsterAssetFactory.CacheClear();
        yield return 0;

        // すべて成功
        isLoadMonstersSuccess = true;

        // Reached only after every load coroutine has returned; the dialog shown at the start
        // stays up until then.
        AbstractManager<DialogManager>.GetInstance().HideConnectionDialog(null);
    }

    /// <summary>
    /// Flattens the normal round into monster IDs wave by wave, skipping null waves and null
    /// monster slots. NormalRound, its Waves and each wave's Monsters must not be null.
    /// </summary>
    private List<int> GetMonsterIDs( GetDungeonDataReceived dungeon )
    {
        var resultList = new List<int>();

        foreach ( var wave in dungeon.NormalRound.Waves )
        {
            if ( wave == null )
                continue;

            foreach ( var mob in wave.Monsters )
            {
                if ( mob == null )
                    continue;

                resultList.Add( mob.ID );
            }
        }

        return resultList;
    }

    /// <summary>
    /// Flattens every bonus round in the same way; a null BonusRounds gives an empty list, and null
    /// rounds, waves and slots are skipped.
    /// </summary>
    private List<int> GetBonusMonsterIDs( GetDungeonDataReceived dungeon )
    {
        var resultList = new List<int>();

        if ( dungeon.BonusRounds != null )
        {
            foreach ( var round in dungeon.BonusRounds )
            {
                if ( round == null )
                    continue;

                foreach ( var wave in round.Waves )
                {
                    if ( wave == null )
                        continue;

                    foreach ( var mob in wave.Monsters )
                    {
                        if ( mob == null )
                            continue;

                        resultList.Add( mob.ID );
                    }
                }
            }
        }

        return resultList;
    }

    /// <summary>
    /// Gives the prefix for the layout asset name. For Special and area 5 the asset is
    /// "S_Area005_01"; Normal, and any value not listed, gives no prefix, so "Area005_01".
    /// </summary>
    static string GetDungeonHeader(eDungeonTypeMaster master)
    {
        switch (master)
        {
            case eDungeonTypeMaster.Normal: return string.Empty;
            case eDungeonTypeMaster.Special: return "S_";
            case eDungeonTypeMaster.Weekly: return "W_";
            case eDungeonTypeMaster.Guerrilla: return "G_";
            case eDungeonTypeMaster.Ticket: return "T_";
            case eDungeonTypeMaster.GradeCertification: return "C_";
        }

        return string.Empty;
    }

    /// <summary>
    /// Takes layout objects that are already built instead of downloading them. BGM keeps its
    /// current value, and nothing is released first.
    /// </summary>
    public void LoadTutorialDungeonData( GameObject dungeon, GameObject upper, GameObject lower )
    {
        this.dungeonLayoutContainer.Layout = dungeon;
        this.dungeonLayoutContainer.Upper = upper;
        this.dungeonLayoutContainer.Lower = lower;
        // Hidden and kept across the change to the game scene, as a downloaded layout is.
        this.dungeonLayoutContainer.Off();
    }
    
    /// <summary>
    /// Finishes when the download coroutine does; check IsLoadAreaLayoutSuccess afterwards.
    /// </summary>
    public IEnumerator LoadAreaLayoutData(string url, int version, int areaId, eDungeonTypeMaster dungeonType)
    {
        yield return StartCoroutine( this.LoadWWWLayout( url, version, areaId, dungeonType ) );
    }

    IEnumerator LoadWWWLayout(string url, int version, int areaId, eDungeonTypeMaster dungeonType)
    {
        AbstractManager<DialogManager>.GetInstance().ShowConnectionDialog(0f);
        
        this.isLoadAreaLayoutSuccess = false;
        
        var client = new WWWClient();
        client.RequestURL = url;

        // The finish handler sets this false on success and on failure; the loop below polls it
        // once per frame.
        bool isWait = true;
        client.OnFinishedWWWHandler = delegate ( HttpTransaction tr, WWW www )
        {
            if (tr.State == eHttpState.Success)
            {
                // Discards the previous dungeon's layers and any loaded monster prefabs before the
                // new layers take their place.
                this.ReleaseDungeonAndMonsters();
                try
                {
                    var header = GetDungeonHeader(dungeonType);
                    // Pads the area to three digits and always uses suffix 01: area 12 gives
                    // "Area012_01", and an area of 1000 or more keeps all its digits.
                    var areaName = header + string.Format("Area{0:000}_{1:00}", areaId, 1);

                    this.dungeonLayoutContainer.Layout = (GameObject.Instantiate(www.assetBundle.Load(areaName)) as GameObject);
                    this.dungeonLayoutContainer.Lower = (GameObject.Instantiate(www.assetBundle.Load("Lower")) as GameObject);
                    this.dungeonLayoutContainer.Upper = (GameObject.Instantiate(www.assetBundle.Load("Upper")) as GameObject);

                    // BGM is optional; without it the field stays null after the release above,
                    // and Off skips it.
                    if (www.assetBundle.Contains("BGM"))
                    {
                        this.dungeonLayoutContainer.BGM = (GameObject.Instantiate(www.assetBundle.Load("BGM")) as GameObject);
                    }
                    this.dungeonLayoutContainer.Off();

                    this.isLoadAreaLayoutSuccess = true;
                }
                catch (System.Exception)
                {
                    // An exception while loading or instantiating undoes the partial load and
                    // marks the transaction failed, so the success flag stays false.
                    this.ReleaseDungeonAndMonsters();
                    tr.State = eHttpState.Failed;
                }

                // Unload(false) frees the bundle but keeps the objects already instantiated from
                // it.
                www.assetBundle.Unload(false);
            }

            // Runs for failed transactions too; only successful ones touch the asset bundle.
            www.Dispose();

            isWait = false;
        };

        // Passes the version along with the request; the handler above runs when the request
        // finishes.
        AbstractManager<WWWManager>.GetInstance().RequestDownloadOrCache(client, version);

        while (isWait)
        {
            yield return 0;
        }

        AbstractManager<DialogManager>.GetInstance().HideConnectionDialog(null);
    }

    /// <summary>
    /// Appends without checking for an existing entry, so a repeated ID keeps a separate prefab.
    /// </summary>
    public void AddLoadedMonster(int id, GameObject prefab)
    {
        var mob = new KeyValuePair<int, GameObject>(id, prefab);
        this.loadedMonsterPrefabs.Add(mob);
    }
}
