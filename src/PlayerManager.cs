/*
 * Keeps the player's local save state and the loaded master tables in one shared manager, and
 * answers game-rule questions from them. At Awake it loads user identity, player model, monster
 * collection and asset version from binary files, creating defaults when they are absent and
 * upgrading player models of another format version. Writes of the player model and collection are
 * deferred: Save and AppendMonsterCollection only set flags, and LateUpdate writes each file at
 * most once per frame. UpdateMasters initializes each master group and then rebuilds the per-type
 * dungeon and area lookups and the monster table that the selection and lookup helpers read.
 * LoadMasters runs a coroutine that feeds two cached master files through the parser, one after
 * the other.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// Derives from AbstractManager keyed on itself, whose GetInstance gives the shared instance that
/// the static monster lookups below read from.
/// </summary>
public class PlayerManager : AbstractManager<PlayerManager>
{
    /// <summary>
    /// Result of GetEvolutionBaseState, which tests in this order: evolution entry exists, base
    /// level, materials, then gold. The first failing test decides the value.
    /// </summary>
    public enum eEvolutionBaseState
    {
        CanEvolution,
        CanNotEvolution,
        ShortOfBaseLevel,
        ShortOfGold,
        ShortOfMaterial
    }

    public const int MaxTeamCount = 5;

    UserData userData;
    PlayerModelMaster playerModel;
    AssetVersionModel assetVersionModel;
    BonusMaster bonusMaster;
    CampaignMaster campaignMaster;
    RunningModel runningData;
    MonsterCollectionMaster monsterCollectionList;

    /// <summary>
    /// Set by Save, Reset, ApplyBonusMasters and ReCalcOpenAreaIndex, and cleared by LateUpdate
    /// after writing. Many Save calls in one frame therefore give a single write.
    /// </summary>
    bool frameSaveRequest;
    /// <summary>
    /// Set only when AppendMonsterCollection actually adds a new id, so repeated ids cause no
    /// write.
    /// </summary>
    bool requestSaveForCollection;

    /// <summary>
    /// Becomes true only after LoadTask has finished both master files. LoadMasters returns early
    /// once it is set.
    /// </summary>
    bool isInitialize;

    /// <summary>
    /// Stays null until UpdateTicketList runs. AddTicket, AddLimitTicket, HasTicketMasters and
    /// GetHasTickets iterate these lists, so that call must come first.
    /// </summary>
    List<UserTicket> hasTickets;

    List<UserLimitTicket> hasLimitTickets;


    AllDungeonMasters allDungeonMasters;
    AllMonsterMasters allMonsterMasters;
    AllSkillMasters allSkillMasters;
    AllTextMasters allTextMasters;
    AllOtherMasters allOtherMasters;

    /// <summary>
    /// Both lookups are built by LoadDungeonData during UpdateMasters and stay null before it.
    /// GetAreas, GetDungeons, GetDungeon and GetLatestDungeonIdFromNormal index them directly.
    /// </summary>
    Dictionary<eDungeonTypeMaster, SerializableDictionary<int, DungeonModelMaster>> dungeonMasters;
    Dictionary<eDungeonTypeMaster, SerializableDictionary<int, AreaModelMaster>> areaMasters;
    /// <summary>
    /// Assigned from allMonsterMasters.MonsterMasters in RebuildAndSave, so it is the same
    /// dictionary object. The fallback entry that GetMonsterMaster adds therefore appears in both.
    /// </summary>
    Dictionary<int, MonsterModelMaster> monsterMasters;
    SerializableDictionary<int, TicketMaster> ticketMasters;
    SerializableDictionary<int, DungeonTicketMaster> dungeonTicketMasters;

    /// <summary>
    /// Creates empty master containers so the master getters return objects before any master data
    /// arrives. userData, playerModel and the collection come from Initialize instead.
    /// </summary>
    public PlayerManager()
    {
        allDungeonMasters = new AllDungeonMasters();
        allMonsterMasters = new AllMonsterMasters();
        allSkillMasters = new AllSkillMasters();
        allTextMasters = new AllTextMasters();
        allOtherMasters = new AllOtherMasters();

        ticketMasters = new SerializableDictionary<int, TicketMaster>();
        dungeonTicketMasters = new SerializableDictionary<int, DungeonTicketMaster>();

        bonusMaster = new BonusMaster();
        campaignMaster = new CampaignMaster();

        runningData = new RunningModel();
    }

    public TeamInventoryModel ActiveTeam
    {
        get
        {
            // Indexes TeamList with ActiveTeamIndex without a range check. playerModel must
            // already be loaded or created.
            return playerModel.TeamList[playerModel.ActiveTeamIndex];
        }
    }

    public UserData UserData
    {
        get { return userData; }
    }

    public PlayerModelMaster PlayerModel
    {
        get { return playerModel; }
    }

    public AssetVersionModel AssetVersion
    {
        get
        {
            // Lazily created so callers get an object even before Initialize reads av.bin. A model
            // created here reaches disk only through SaveAssetVersion.
            if (assetVersionModel == null)
            {
                assetVersionModel = new AssetVersionModel();
            }
            return assetVersionModel;
        }
    }

    public BonusMaster ActiveBonus
    {
        get { return bonusMaster; }
        private set
        {
            bonusMaster = value;
        }
    }

    public CampaignMaster ActiveCampaigns
    {
        get { return campaignMaster; }
        private set
        {
            campaignMaster = value;
        }
    }

    public RunningModel RunningData
    {
        get { return runningData; }
    }

    public MonsterCollectionMaster MonsterCollectionList
    {
        get { return monsterCollectionList; }
    }

    public bool IsInitialize
    {
        get { return isInitialize; }
    }  

    public List<UserTicket> HasTickets
    {
        get { return hasTickets; }
    }

    public List<UserLimitTicket> HasLimitTickets
    {
        get { return hasLimitTickets; }
    }

    void Awake()
    {
        // Saved state is loaded as soon as the component awakes.
        Initialize();
    }
    
    void Initialize()
    {
        // The null and UID checks below decide whether a new UserData is made from what this load
        // produced.
        SerializeHelper.Load(out userData, "ud.bin");
        var result = SerializeHelper.Load(out playerModel, PlayerModelMaster.FileName());

        // result is the load's success flag. A loaded model whose Version is not 3 is upgraded and
        // a write is queued, while new models are stamped with 3 further down and so skip this
        // step.
        if (result && playerModel.Version != 3)
        {
            playerModel.Upgrade();
            Save();
        }
        
        // A missing record or a UID of -1 means there is no identity. A new UserData is then made,
        // taking UID and AuthKey from a loaded player model when one exists, and ud.bin is written
        // at once rather than deferred.
        if (userData == null || UserData.UID == -1)
        {
            userData = new UserData();

            // MigrationId 付与前はトランザクションゲームだったので……
            if (playerModel != null)
            {
                userData.UID = playerModel.UID;
                userData.AuthKey = playerModel.AuthKey;
            }
            SerializeHelper.Save(userData, "ud.bin");
        }

        // Only a record with a UID other than -1 initializes the post-request base. A new record
        // built without a player model goes through here only if its default UID is not -1.
        if (userData != null && userData.UID != -1)
        {
            WWWPostBaseModel.Initialize(userData.UID, userData.AuthKey);
        }
        
        // Runs after the identity step, so migration copies credentials only from a model actually
        // loaded from disk.
        if (playerModel == null)
        {
            playerModel = new PlayerModelMaster();
            playerModel.Version = 3;
        }

        SerializeHelper.Load(out monsterCollectionList, "mc.bin");

        // A missing collection is replaced by an empty one and written immediately, not through
        // the per-frame flag.
        if (monsterCollectionList == null)
        {
            monsterCollectionList = new MonsterCollectionMaster();
            SaveMonsterCollectionList();
        }

        // playerModel is never null here because of the fallback above, so the sound flags always
        // come from a model.
        SoundManager.GetInstance().BGMEnabled = playerModel.BGMEnabled;
        SoundManager.GetInstance().SEEnabled = playerModel.SEEnabled;
        SerializeHelper.Load(out assetVersionModel, "av.bin");

        // Same pattern as the collection: create a default and write av.bin immediately.
        if (assetVersionModel == null)
        {
            assetVersionModel = new AssetVersionModel();
            SerializeHelper.Save(assetVersionModel, "av.bin");
        }

        GameSettings.Load();
    }

    /// <summary>
    /// Replaces the identity, writes ud.bin at once and re-initializes the post-request base with
    /// the new credentials. The player model is left untouched.
    /// </summary>
    public void CreateUser( int userId, string authKey )
    {
        userData = new UserData();
        userData.UID = userId;
        userData.AuthKey = authKey;
        SerializeHelper.Save(userData, "ud.bin");
        WWWPostBaseModel.Initialize(userData.UID, userData.AuthKey);
    }

    public void ReCalcOpenAreaIndex()
    {
        // Looks up the Normal dungeon after the highest cleared one. For example,
        // ClearedDungeonMaxId 12 fetches dungeon 13, and its AreaMastersID is stored in
        // ClearedTargetCount. If dungeon 13 is absent, nothing changes and no save is queued.
        // Needs dungeonMasters to be built.
        var dungeon = GetDungeon(eDungeonTypeMaster.Normal, playerModel.ClearedDungeonMaxId + 1);
        if (dungeon != null)
        {
            PlayerModel.ClearedTargetCount = dungeon.AreaMastersID;
            Save();
        }
    }

    public void SaveMonsterCollectionList()
    {
        SerializeHelper.Save(monsterCollectionList, "mc.bin");
    }

    public void AppendMonsterCollection(int monsterMastersId)
    {
        // Duplicate ids are ignored. The write waits for LateUpdate.
        if (!monsterCollectionList.MonsterMastersIds.Contains(monsterMastersId))
        {
            monsterCollectionList.MonsterMastersIds.Add(monsterMastersId);
            requestSaveForCollection = true;
        }
    }

    /// <summary>
    /// Unity calls this after every Update in the frame, so all changes made earlier in the frame
    /// are included in the write.
    /// </summary>
    void LateUpdate()
    {
        if (frameSaveRequest)
        {
            SerializeHelper.Save(playerModel, PlayerModelMaster.FileName());
            frameSaveRequest = false;
        }

        if (requestSaveForCollection)
        {
            SaveMonsterCollectionList();
            requestSaveForCollection = false;
        }
    }

    public void Save()
    {
        // Only marks the player model as dirty. The file is written in this frame's LateUpdate.
        frameSaveRequest = true;
    }

    public void Reset()
    {
        // Replaces the player model with a fresh one and queues its write. The identity in ud.bin
        // and the collection file are left as they are.
        playerModel = new PlayerModelMaster();
        Save();
    }

    public void SaveAssetVersion()
    {
        // Writes immediately, unlike Save.
        SerializeHelper.Save(assetVersionModel, "av.bin");
    }

    public InventoryModel GetInventoryMonster(int primaryId)
    {
        // Returns null for ids the player doesn't own.
        if (playerModel.Inventories.ContainsKey(primaryId) == true)
        {
            return playerModel.Inventories[primaryId];
        }

        return null;
    }

    public void AppendGold(int gold)
    {
        // Negative values subtract. No save is queued here, so callers must call Save to persist.
        playerModel.Gold += gold;
    }


    public void AppendInventoryMonster(InventoryModel monster)
    {
        // Rebuild runs before storing. An existing entry with the same PrimaryID is replaced, not
        // merged, and no save is queued.
        monster.Rebuild();
        if (playerModel.Inventories.ContainsKey(monster.PrimaryID) == true)
        {
            playerModel.Inventories[monster.PrimaryID] = monster;
        }
        else
        {
            playerModel.Inventories.Add(monster.PrimaryID, monster);
        }
    }

    public void UpdateBonusMasters(IDictionary root)
    {
        // Only refreshes the bonus master. ApplyBonusMasters is the step that copies it into the
        // player model.
        bonusMaster.Update(root);
    }

    public void ApplyBonusMasters()
    {
        // Copies the current bonus stone and state into the player model and queues a write.
        playerModel.BonusStone = bonusMaster.Stone;
        playerModel.BonusKeyType = bonusMaster.State;
        Save();
    }

    public void UpdateCampaignMasters(IDictionary root)
    {
        campaignMaster.Update(root);
    }


    // 選択可否判定系

    public bool CanSelectTrainingBaseMonster(int primaryId)
    {
        // Ids not in the inventory pass. Non-Normal categories are refused, and so is a fully
        // grown monster: max skill rank for its rarity, level at MaxLevel and Plus exactly 300.
        // For example, max level and skill with Plus 299 still passes.
        if (playerModel.Inventories.ContainsKey(primaryId) == true)
        {
            var inventory = playerModel.Inventories[primaryId];
            var master = PlayerManager.GetMonsterMaster(inventory.MonsterID);
            if (master.Category != (int)eMonsterCategory.Normal)
            {
                return false;
            }

            if (MonsterSkillRankMaster.IsMaxSkillRank(inventory.SkillRank, master.Rare) &&
                master.PlayeredModel.MaxLevel <= inventory.Instance.Level && inventory.Plus == 300)
            {
                return false;
            }
        }

        return true;
    }

    public bool CanSelectTrainingMaterialMonster(int primaryId)
    {
        // The ace test runs before the ownership test, so it refuses the ace id even when it is
        // not in the inventory. Other unknown ids pass.
        if (playerModel.AceMonsterPrimaryID == primaryId)
        {
            return false;
        }

        // Favorites and monsters placed in any team can't be consumed as material.
        if (playerModel.Inventories.ContainsKey(primaryId) == true)
        {
            var inventory = playerModel.Inventories[primaryId];

            if (playerModel.FavoriteMonsterPrimaryIds.Contains(primaryId))
            {
                return false;
            }

            if (playerModel.IsJoinedTeam(primaryId))
            {
                return false;
            }
        }

        return true;
    }

    public bool CanSelectSellMonster(int primaryId)
    {
        // Same refusals as for training material: the ace, favorites and team members. Unknown ids
        // pass.
        if (playerModel.AceMonsterPrimaryID == primaryId)
        {
            return false;
        }

        if (playerModel.Inventories.ContainsKey(primaryId) == true)
        {
            var inventory = playerModel.Inventories[primaryId];

            if (playerModel.FavoriteMonsterPrimaryIds.Contains(primaryId))
            {
                return false;
            }

            if (playerModel.IsJoinedTeam(primaryId))
            {
                return false;
            }

            if (playerModel.AceMonsterPrimaryID == primaryId)
            {
                return false;
            }
        }

        return true;
    }

    public eEvolutionBaseState GetEvolutionBaseState(InventoryModel baseMonster)
    {
        // No evolution entry for this MonsterID means it can't evolve at all.
        var v = GetEvolutionMaster(baseMonster.MonsterID);
        if (v == null)
        {
            return eEvolutionBaseState.CanNotEvolution;
        }

        // The base must be at its MaxLevel before materials or gold are checked.
        if (baseMonster.Instance.Level < GetMonsterMaster(baseMonster.MonsterID).PlayeredModel.MaxLevel)
        {
            return eEvolutionBaseState.ShortOfBaseLevel;
        }

        // Zero or negative slots are dropped. For example, materials {5,5,7,0,0} become [5,5,7].
        // Id 5 then needs at least 2 usable owned monsters of kind 5, and a duplicated id is
        // simply checked twice with the same result.
        var itr = new List<int>() { v.Material1, v.Material2, v.Material3, v.Material4, v.Material5 }.Where(id => id > 0).ToList();
        foreach (var id in itr)
        {
            var materialCount = itr.Count(a => a == id);

            var materials = GetUsableMaterialMonsterList(id);
            // Drops the base from the candidates so it can't count as its own material, which
            // matters when a material id equals the base's MonsterID.
            materials.Remove(baseMonster);

            if (materials.Count < materialCount)
            {
                return eEvolutionBaseState.ShortOfMaterial;
            }
        }
        
        // Gold is tested last, so a material shortage is reported ahead of a gold shortage.
        if (v.Price > this.PlayerModel.Gold)
        {
            return eEvolutionBaseState.ShortOfGold;
        }

        return eEvolutionBaseState.CanEvolution;
    }
    
    public bool CanSelectCouplingLeftMonster(int primaryId)
    {
        // True only when the monster is owned and at least one coupling entry has its MonsterID on
        // the left side.
        if (playerModel.Inventories.ContainsKey(primaryId) == true)
        {
            var inventory = playerModel.Inventories[primaryId];
            var couples = GetCoupleMastersOnTheLeftSide(inventory.MonsterID);
            if (couples != null)
            {
                return 0 < couples.Count;
            }
        }

        return false;
    }

    public bool CanSelectCouplingRightMonster(int primaryId)
    {
        // Mirror of the left-side check, matching RightMonsterID.
        if (playerModel.Inventories.ContainsKey(primaryId) == true)
        {
            var inventory = playerModel.Inventories[primaryId];
            var couples = GetCoupleMastersOnTheRightSide(inventory.MonsterID);
            if (couples != null)
            {
                return 0 < couples.Count;
            }
        }

        return false;
    }

    public bool CanSelectCouplingFirstMonster(int primaryId)
    {
        // Passes when the monster can start a coupling from either side.
        var resultLeft = CanSelectCouplingLeftMonster(primaryId);
        var resultRight = CanSelectCouplingRightMonster(primaryId);

        return (resultLeft || resultRight);
    }

    public bool CanSelectCouplingPartner( int leftPrimaryId, int rightPrimaryId )
    {
        // Both ids are expected to be owned: they are indexed without a ContainsKey check. The
        // order matters because GetCoupleMaster matches left and right exactly.
        var leftInventory = playerModel.Inventories[leftPrimaryId];
        var rightInventory = playerModel.Inventories[rightPrimaryId];
        var c = GetCoupleMaster(leftInventory.MonsterID, rightInventory.MonsterID);

        return (c != null);
    }

    public bool CanSelectLimitBreakBaseMonster( int primaryId )
    {
        // A base needs MaxLevel, Plus of at least 300, BP below LimitBreakMax and at least one
        // limit-break entry. For example, BP 2 with LimitBreakMax 3 passes the BP test.
        if (PlayerModel.Inventories.ContainsKey(primaryId) == true)
        {
            var baseMonster = playerModel.Inventories[primaryId];
            var master = PlayerManager.GetMonsterMaster(baseMonster.MonsterID);

            var maxLevel = master.PlayeredModel.MaxLevel;
            if (baseMonster.Instance.Level < maxLevel)
            {
                return false;
            }

            if (baseMonster.Plus < 300)
            {
                return false;
            }

            if (baseMonster.BP >= master.PlayeredModel.LimitBreakMax)
            {
                return false;
            }

            var masters = GetLimitBreakMaster(baseMonster.MonsterID);
            if (masters != null && 0 < masters.Count)
            {
                return true;
            }
        }

        return false;
    }

    public bool CanSelectLimitBreakMaterialMonster(int primaryId, InventoryModel baseMonster)
    {
        // The ace, favorites, the base itself and team members are refused before the master
        // lookup.
        if (playerModel.AceMonsterPrimaryID == primaryId)
        {
            return false;
        }

        if (playerModel.FavoriteMonsterPrimaryIds.Contains(primaryId))
        {
            return false;
        }

        if (primaryId == baseMonster.PrimaryID)
        {
            return false;
        }

        if (playerModel.IsJoinedTeam(primaryId))
        {
            return false;
        }

        // The candidate's MonsterID must appear among the MaterialMonsterMastersID values of the
        // base's limit-break entries. primaryId must be in the inventory, since it is indexed
        // directly.
        var masters = GetLimitBreakMaster(baseMonster.MonsterID);
        var monsterIds = masters.Select(a => a.MaterialMonsterMastersID);
        if (!monsterIds.Contains(playerModel.Inventories[primaryId].MonsterID))
        {
            return false;
        }

        return true;
    }
    
    public int GetHaveMonsterCount(int monsterId)
    {
        // Counts every owned copy of the kind, including favorites and team members.
        int count = 0;
        foreach (var inventory in PlayerModel.Inventories.Values)
        {
            if (inventory.MonsterID == monsterId)
            {
                ++count;
            }
        }
        return count;
    }

    public int GetFavoriteMonsterCount(int monsterId)
    {
        int count = 0;
        // Prunes favorites that point at monsters no longer owned before counting.
        UpdateFavoriteMonsterPrimaryIds();
        foreach (var primaryId in PlayerModel.FavoriteMonsterPrimaryIds)
        {
            if (playerModel.Inventories.ContainsKey(primaryId))
            {
                var inventory = PlayerModel.Inventories[primaryId];
                if (inventory.MonsterID == monsterId)
                {
                    ++count;
                }
            }
        }
        return count;
    }

    public List<InventoryModel> GetUsableMaterialMonsterList(int monsterId)
    {
        // Usable means the right kind, not a favorite and not in any team. This is the list
        // GetEvolutionBaseState counts materials from.
        var list = PlayerModel.Inventories.Select(a => a.Value).Where(a => a.MonsterID == monsterId).Where(a => !PlayerModel.FavoriteMonsterPrimaryIds.Contains(a.PrimaryID)).Where(a => !PlayerModel.IsJoinedTeam(a.PrimaryID)).ToList();
        return list;
    }

    public List<InventoryModel> GetUsableMaterialMonsterList(int[] monsterIds)
    {
        // Same filter, accepting any of several kinds.
        return playerModel.Inventories.Select(a => a.Value).Where(a => monsterIds.Contains(a.MonsterID)).Where(a => !PlayerModel.FavoriteMonsterPrimaryIds.Contains(a.PrimaryID)).Where(a => !PlayerModel.IsJoinedTeam(a.PrimaryID)).ToList();
    }
    
    private void UpdateFavoriteMonsterPrimaryIds()
    {
        // Ids are collected first and removed after the loop, since changing a collection while
        // enumerating it throws for standard collections.
        List<int> removeList = new List<int>();
        foreach (var primaryId in PlayerModel.FavoriteMonsterPrimaryIds)
        {
            if (!PlayerModel.Inventories.ContainsKey(primaryId))
            {
                // 手放しても残ってるお気に入り消しとく
                removeList.Add(primaryId);
            }
        }
        foreach (var primaryId in removeList)
        {
            PlayerModel.FavoriteMonsterPrimaryIds.Remove(primaryId);
        }
    }

    // チケット

    public void UpdateTicketList( List<UserTicket> userTicket, List<UserLimitTicket> limitTicket )
    {
        // Stores the given list references themselves, so later Add calls here change the caller's
        // lists too.
        hasTickets = userTicket;
        hasLimitTickets = limitTicket;
    }

    public void AddTicket( int ticketMastersId, int ticketValue )
    {
        // Takes the first entry with the same master id.
        UserTicket newTicket = null;
        foreach( var ticket in HasTickets )
        {
            if( ticket.TicketMastersId == ticketMastersId )
            {
                newTicket = ticket;
                break;
            }
        }

        if( newTicket == null )
        {
            // A new entry starts at ticketValue. An existing one is raised by calling UseTicket
            // with the negated amount.
            newTicket = new UserTicket(ticketMastersId, ticketValue);
            HasTickets.Add(newTicket);
        }
        else
        {
            newTicket.UseTicket( -ticketValue );
        }
    }

    public void AddLimitTicket( UserLimitTicket ticket )
    {
        // Takes the first held entry with the same master id. If there is none, the passed object
        // itself is appended. Otherwise only LimitCount and LimitDateTime are copied onto the
        // existing entry.
        UserLimitTicket newTicket = null;
        foreach (var userTicket in hasLimitTickets)
        {
            if (userTicket.TicketMastersId == ticket.TicketMastersId)
            {
                newTicket = userTicket;
                break;
            }
        }

        if (newTicket == null)
        {
            hasLimitTickets.Add(ticket);
        }
        else
        {
            newTicket.LimitCount = ticket.LimitCount;
            newTicket.LimitDateTime = ticket.LimitDateTime;
        }
    }

    public List<TicketMaster> HasTicketMasters()
    {
        // Only tickets with a positive count qualify. Held ids that have no master are dropped
        // from the result.
        var hasTicketMasterIds = hasTickets.Where(a => 0 < a.HasCount).Select(a => a.TicketMastersId).ToList();
        return ticketMasters.Values.Where(a => hasTicketMasterIds.Contains(a.Id)).ToList();
    }


    public AllDungeonMasters AllDungeons
    {
        get
        {
            return allDungeonMasters;
        }
    }

    public AllSkillMasters SkillMaster
    {
        get { return allSkillMasters; }
    }

    public AllTextMasters MessageMaster
    {
        get { return allTextMasters; }
    }

    public AllOtherMasters OtherMasters
    {
        get { return allOtherMasters; }
    }

    public SerializableDictionary<int, TicketMaster> TicketMasters
    {
        get { return ticketMasters; }
    }

    public SerializableDictionary<int, DungeonTicketMaster> DungeonTickets
    {
        get { return dungeonTicketMasters; }
    }

    public SerializableDictionary<int, AreaModelMaster> GetAreas(eDungeonTypeMaster type)
    {
        // Throws KeyNotFoundException for a type missing from areaMasters. The table is null until
        // LoadDungeonData runs.
        return areaMasters[type];
    }

    public MailMaster GetMail(int mailMastersId)
    {
        // Returns null when no mail entry exists for the id.
        if (allOtherMasters != null &&
            allOtherMasters.MailMessageMasters.ContainsKey(mailMastersId))
        {
            return allOtherMasters.MailMessageMasters[mailMastersId];
        }

        return null;
    }

    public TicketMaster GetTicket(int ticketMastersId)
    {
        // Unknown ids get the entry at key 0. On the first miss a blank TicketMaster is added
        // there, so every later miss shares that object and key 0 shows up in TicketMasters.
        if (ticketMasters.ContainsKey(ticketMastersId))
        {
            return ticketMasters[ticketMastersId];
        }

        if (ticketMasters.ContainsKey(0))
        {
            return ticketMasters[0];
        }

        var newData = new TicketMaster();
        ticketMasters.Add(0, newData);
        return newData;
    }

    public AreaModelMaster GetArea(int areaId, eDungeonTypeMaster type)
    {
        // Reads allDungeonMasters directly rather than areaMasters, so it works before
        // LoadDungeonData. Unlisted types use the Normal table.
        if (allDungeonMasters == null) return null;

        SerializableDictionary<int, AreaModelMaster> areaDict;
        switch (type)
        {
            case eDungeonTypeMaster.Special:
                areaDict = allDungeonMasters.SpecialAreaMasters;
                break;
            case eDungeonTypeMaster.Weekly:
                areaDict = allDungeonMasters.WeeklyAreaMasters;
                break;
            case eDungeonTypeMaster.Guerrilla:
                areaDict = allDungeonMasters.GuerrillaAreaMasters;
                break;
            case eDungeonTypeMaster.GradeCertification:
                areaDict = allDungeonMasters.GradeCertificationAreaMasters;
                break;
            case eDungeonTypeMaster.Ticket:
                areaDict = allDungeonMasters.TicketAreaMasters;
                break;
            default:
                areaDict = allDungeonMasters.NormalAreaMasters;
                break;
        }


        if (areaDict.ContainsKey(areaId))
        {
            return areaDict[areaId];	
        }
        
        return null;
    }

    public DungeonModelMaster[] GetDungeons(eDungeonTypeMaster type, int areaId)
    {
        // Linear scan of the type's dungeons for the given area.
        return dungeonMasters[type].Values.Where(a => a.AreaMastersID == areaId).ToArray();
    }

    public DungeonModelMaster GetDungeon(eDungeonTypeMaster type, int dungeonMastersId)
    {
        // Types outside the Normal to Ticket span of the enum's numeric order return null without
        // touching the table.
        if (eDungeonTypeMaster.Normal <= type && type <= eDungeonTypeMaster.Ticket && dungeonMasters[type].ContainsKey(dungeonMastersId))
        {
            return dungeonMasters[type][dungeonMastersId];
        }

        return null;
    }

    public int GetLatestDungeonIdFromNormal()
    {
        // Defaults to 1 when there is no Normal table. Max throws InvalidOperationException if
        // that table is empty.
        var max = 1;
        if (dungeonMasters.ContainsKey(eDungeonTypeMaster.Normal))
        {
            max = dungeonMasters[eDungeonTypeMaster.Normal].Values.Select(a=>a.MasterID).Max();
        }
        
        return max;
    }

    public List<DungeonLimitMaster> GetDungeonLimitMaster(eDungeonTypeMaster type)
    {
        switch (type)
        {
            // Unlisted types fall back to the Normal limits.
            case eDungeonTypeMaster.Normal:                 return allOtherMasters.NormalDungeonLimitMasters;
            case eDungeonTypeMaster.Special:                return allOtherMasters.SpecialDungeonLimitMasters;
            case eDungeonTypeMaster.Weekly:                 return allOtherMasters.WeeklyDungeonLimitMasters;
            case eDungeonTypeMaster.Guerrilla:              return allOtherMasters.GuerrillaDungeonLimitMasters;
            case eDungeonTypeMaster.GradeCertification:     return allOtherMasters.GradeCertificationDungeonLimitMasters;
            case eDungeonTypeMaster.Ticket:                 return allOtherMasters.TicketDungeonLimitMasters;
            default:                                        return allOtherMasters.NormalDungeonLimitMasters;
        }
    }

    public bool IsLimitArea(eDungeonTypeMaster type, int areaId)
    {
        var masters = GetDungeonLimitMaster(type);
        if (masters == null)
        {
            return false;
        }
        
        // An area is limited when any limit entry names it.
        var limits = masters.Where(a => a.AreaMastersId == areaId).ToList();
        return 0 < limits.Count;
    }

    static Dictionary<int, MonsterModelMaster> MonsterMasters
    {
        get
        {
            // Loads the monster masters on first access when the table is null.
            if (AbstractManager<PlayerManager>.GetInstance().monsterMasters == null)
            {
                AbstractManager<PlayerManager>.GetInstance().LoadMonsterMaster();
            }

            return AbstractManager<PlayerManager>.GetInstance().monsterMasters;
        }
    }

    public static MonsterModelMaster GetMonsterMaster(int monsterMastersId)
    {
        var instance = AbstractManager<PlayerManager>.GetInstance();
        // Before the table is built, a new placeholder with ID 1 is returned on each call and
        // never stored.
        if (instance.monsterMasters == null)
        {
            return new MonsterModelMaster
            {
                ID = 1,
                PlayeredModel = new PlayerMonsterModelMaster(),
                EnemyModel = new EnemyMonsterModelMaster()
            };
        }

        if (instance.monsterMasters.ContainsKey(monsterMastersId))
        {
            return instance.monsterMasters[monsterMastersId];
        }
        else
        {
            // Unknown ids map to entry 1. If entry 1 is missing, an "Unknown" placeholder with
            // rarity, size, tribe and category 1 is added to the shared table first.
            if (!instance.monsterMasters.ContainsKey(1))
            {
                var unknown = new MonsterModelMaster();
                unknown.ID = 1;
                unknown.Name = "Unknown";
                unknown.PlayeredModel = new PlayerMonsterModelMaster();
                unknown.Rare = 1;
                unknown.Size = 1;
                unknown.Tribe = 1;
                unknown.EnemyModel = new EnemyMonsterModelMaster();
                unknown.Category = 1;
                instance.monsterMasters.Add(1, unknown);
            }

            return instance.monsterMasters[1];
        }
    }

    public Dictionary<int, MonsterModelMaster>.ValueCollection GetMonsterMasters()
    {
        // Returns the live values view of the monster table, so later changes to it show through.
        return monsterMasters.Values;
    }

    public SerializableDictionary<int, CoupleMaster> CouplingMasters()
    {
        if (allMonsterMasters != null)
        {
            return allMonsterMasters.MonsterCouplingMasters;
        }

        // Returns a new empty dictionary when masters are absent, so entries added to it are not
        // kept.
        return new SerializableDictionary<int, CoupleMaster>();
    }

    public EvolutionMaster GetEvolutionMaster(int monsterID)
    {
        if (allMonsterMasters == null)
        {
            return null;
        }

        // SingleOrDefault expects at most one evolution entry per base monster and throws
        // InvalidOperationException if there are two.
        var m = allMonsterMasters.MonsterEvolutionMasters.Values.SingleOrDefault(a => a.BaseMonsterId == monsterID);
        return m;
    }

    public List<LimitBreakMaster> GetLimitBreakMaster(int monsterID)
    {
        if (allMonsterMasters == null)
        {
            return null;
        }

        return allMonsterMasters.LimitBreakMasters.Values.Where(a => a.BaseMonsterMastersID == monsterID).ToList();
    }

    /// <summary>
    /// Follows the evolution chain to its end and returns the last form's rarity. For example,
    /// 10→11→12, where 12 has no entry, gives the rarity of 12.
    /// </summary>
    public int GetWillMaxRare(int baseMonsterId)
    {
        if (allMonsterMasters == null)
        {
            return 1;
        }

        var monster = GetMonsterMaster(baseMonsterId);
        var nowEvolution = GetEvolutionMaster(baseMonsterId);
        while (nowEvolution != null)
        {
            monster = GetMonsterMaster(nowEvolution.EvolutionMonsterId);
            nowEvolution = GetEvolutionMaster(monster.ID);
        }

        return monster.Rare;
    }

    public int GetEvolutionMastersId(EvolutionMaster master)
    {
        if (allMonsterMasters == null)
        {
            return 1;
        }

        // Returns the dictionary key of the base's evolution entry, or 0, the default int key,
        // when none matches.
        return allMonsterMasters.MonsterEvolutionMasters.SingleOrDefault(a => a.Value.BaseMonsterId == master.BaseMonsterId).Key;
    }

    public CoupleMaster GetCoupleMaster(int leftMonsterID, int rightMonsterID)
    {
        if (allMonsterMasters == null)
        {
            return null;
        }

        // Left and right must match exactly in that order, and more than one match throws.
        var r = allMonsterMasters.MonsterCouplingMasters.Values.SingleOrDefault(a => a.LeftMonsterID == leftMonsterID && a.RightMonsterID == rightMonsterID);
        return r;
    }

    public List<CoupleMaster> GetCoupleMastersOnTheLeftSide(int leftMonsterID)
    {
        if (allMonsterMasters == null)
        {
            return null;
        }

        // Collects every coupling entry with this monster on the left.
        List<CoupleMaster> r = allMonsterMasters.MonsterCouplingMasters.Values.Where( m => m.LeftMonsterID == leftMonsterID ).ToList();
        return r;
    }

    public List<CoupleMaster> GetCoupleMastersOnTheRightSide(int rightMonsterID)
    {
        if (allMonsterMasters == null)
        {
            return null;
        }

        // Collects every coupling entry with this monster on the right.
        List<CoupleMaster> r = allMonsterMasters.MonsterCouplingMasters.Values.Where(m => m.RightMonsterID == rightMonsterID).ToList();
        return r;
    }

    public int GetMonsterGraphicId(int monsterMastersId)
    {
        // Unknown ids return the id itself as the graphic id.
        if (allMonsterMasters.MonsterMasters != null && allMonsterMasters.MonsterMasters.ContainsKey(monsterMastersId))
        {
            return allMonsterMasters.MonsterMasters[monsterMastersId].GraphicID;
        }

        // ここに来るのはチート
        return monsterMastersId;
    }

    public List<UserTicket> GetHasTickets(TicketMaster.eTicketType ticketType)
    {
        // Reads the list through the shared instance. Entries with no count, or with no ticket
        // master, are skipped.
        var list = PlayerManager.GetInstance().HasTickets;
        var result = new List<UserTicket>();
        foreach (var value in list)
        {
            if (value.HasCount <= 0)
            {
                continue;
            }

            if (ticketMasters.ContainsKey(value.TicketMastersId) && ticketMasters[value.TicketMastersId].TicketType == (int)ticketType)
            {
                result.Add(value);
            }
        }
        return result;
    }

    /// <summary>
    /// Each master group is initialized from the same parser. Ticket tables are replaced only when
    /// the parser supplies them, so a null keeps the previous tables. Dependents are then rebuilt.
    /// </summary>
    public void UpdateMasters(MasterParser masters)
    {
        allSkillMasters.Initialize(masters);
        allDungeonMasters.Initialize(masters);
        allMonsterMasters.Initialize(masters);
        allTextMasters.Initialize(masters);
        allOtherMasters.Initialize(masters);

        ticketMasters = masters.TicketMasters ?? ticketMasters;
        dungeonTicketMasters = masters.DungeonTicketMasters ?? dungeonTicketMasters;

        RebuildAndSave();
    }

    private void RebuildAndSave()
    {
        // Refreshes the skill factory, rebuilds the dungeon and area lookups, points
        // monsterMasters at the new table and refreshes messages. This order follows the masters
        // being initialized.
        AbstractFactory<SkillFactory>.GetInstance().MasterUpdate();
        LoadDungeonData(allDungeonMasters);
        monsterMasters = allMonsterMasters.MonsterMasters;
        MessageManager.GetInstance().MasterUpdate(); ;
    }

    public void LoadMasters()
    {
        // Once loading has completed, later calls do nothing.
        if (isInitialize)
        {
            return;
        }

        StartCoroutine(LoadTask());
    }

    // マスターファイル１，２のみ対応
    IEnumerator LoadTask()
    {
        // The connection dialog stays up until both files are processed.
        DialogManager.GetInstance().ShowConnectionDialog(0.2f, "読込中...");

        byte[] master = FileManager.LoadFromCache("m1.bin");

        // isWait is captured by the completion callback. Each frame is yielded until LoadMaster
        // reports it is done, and if finish runs synchronously the loop is skipped.
        bool isWait = true;
        LoadMaster(master, () => 
        {
            isWait = false;
        });

        while (isWait)
        {
            yield return 0;
        }
        yield return 0;
        // Drops the first buffer's reference before the second file is read.
        master = null;
        byte[] daily = FileManager.LoadFromCache("m2.bin");
        isWait = true;

        LoadMaster(daily,() => 
        {
            isWait = false;
        });

        while (isWait)
        {
            yield return 0;
        }

        DialogManager.GetInstance().HideConnectionDialog();
        // Set only after both files have gone through the parser.
        isInitialize = true;
    }

    void LoadMaster( byte[] master, Action finish )
    {
        // Missing or empty data completes at once, so an absent cache file doesn't stall LoadTask.
        if (master == null || master.Length == 0)
        {
            // cacheからロードした２ファイルのみの運用
            finish();
            return;
        }

        // The bytes are decoded as text by StreamReader, which defaults to UTF-8 with
        // byte-order-mark detection.
        string str = string.Empty;

        using (var ms = new MemoryStream(master))
        using (var stream = new StreamReader(ms))
        {
            try
            {
                str = stream.ReadToEnd();
            }
            catch (Exception)
            {
                finish();
            }
        }

        if (!string.IsNullOrEmpty(str))
        {
            var parser = MasterParser.GetInstance();
            // Completion comes from the parser's callback, whose arguments are ignored here.
            parser.ParseTask(str, (tr, r) =>
            {
                finish();
            });
        }
        else
        {
            finish();
        }
    }
    
    void LoadDungeonData(AllDungeonMasters master)
    {
        // Both lookups hold the same table objects as allDungeonMasters, keyed by type for
        // GetAreas, GetDungeon and GetDungeons. All six types are added.
        areaMasters = new Dictionary<eDungeonTypeMaster, SerializableDictionary<int, AreaModelMaster>>();
        areaMasters.Add(eDungeonTypeMaster.Normal, allDungeonMasters.NormalAreaMasters);
        areaMasters.Add(eDungeonTypeMaster.Weekly, allDungeonMasters.WeeklyAreaMasters);
        areaMasters.Add(eDungeonTypeMaster.Special, allDungeonMasters.SpecialAreaMasters);
        areaMasters.Add(eDungeonTypeMaster.Guerrilla, allDungeonMasters.GuerrillaAreaMasters);
        areaMasters.Add(eDungeonTypeMaster.Ticket, allDungeonMasters.TicketAreaMasters);
        areaMasters.Add(eDungeonTypeMaster.GradeCertification, allDungeonMasters.GradeCertificationAreaMasters);

        dungeonMasters = new Dictionary<eDungeonTypeMaster, SerializableDictionary<int, DungeonModelMaster>>();
        dungeonMasters.Add(eDungeonTypeMaster.Normal, allDungeonMasters.NormalDungeonMasters);
        dungeonMasters.Add(eDungeonTypeMaster.Weekly, allDungeonMasters.WeeklyDungeonMasters);
        dungeonMasters.Add(eDungeonTypeMaster.Special, allDungeonMasters.SpecialDungeonMasters);
        dungeonMasters.Add(eDungeonTypeMaster.Guerrilla, allDungeonMasters.GuerrillaDungeonMasters);
        dungeonMasters.Add(eDungeonTypeMaster.Ticket, allDungeonMasters.TicketDungeonMasters);
        dungeonMasters.Add(eDungeonTypeMaster.GradeCertification, allDungeonMasters.GradeCertificationDungeonMasters);
    }
    
    void LoadMonsterMaster()
    {
        // Replaces allMonsterMasters with the cached copy from mm.bin.
        SerializeHelper.LoadFromCache(out allMonsterMasters, "mm.bin");
    }

    public bool ExistsAllMasters()
    {
        // Only m1.bin is checked, so a missing m2.bin still reports true.
        if( ! FileManager.ExistsCache( "m1.bin" ) ) return false;
        return true;
    }
}
