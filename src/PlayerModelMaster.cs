/*
 * Holds the player's state kept on the device: values taken from the login answer together with
 * device-only settings, dungeon progress and read flags. Most properties a view shows raise an
 * Update event from their setter, so assigning one both stores it and notifies any listener; the
 * XmlIgnore members stay out of XML serialization. Initialize takes in a login, Rebuild then
 * builds monster stats from the loaded masters, and UpdateInventoryMonsterList later merges or
 * replaces owned monsters. Rank and game time are worked out on each read, from the rank masters
 * and from the last server time plus real time elapsed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// 端末に保存するプレイヤーのデータ (FileName()).
/// ログインで受け取った値と、端末だけで持つ値 (設定、既読、ダンジョン進行中の情報) をまとめて保存する.
/// </summary>
public class PlayerModelMaster
{
    /// <summary>
    /// 今の保存形式の版
    /// </summary>
    public const int CurrentVersion = 3;

    /// <summary>
    /// クライアントで達成を判定するミッション. 値はリザルトで送るミッションのID
    /// </summary>
    public enum eClientMissionType
    {
        /// <summary>
        /// Later members count up by one from 1, so NoSkill is 2 and Total100 is 3; adding a member
        /// in the middle shifts every later ID sent with the result.
        /// </summary>
        HitAll = 1,
        NoSkill,
        Total100,
        Total200,
        Total400,
        Fever1,
        Fever2,
        Fever3,
        TurnTotal7,
        TurnTotal10,
        TurnTotal12,
        TurnTotal15,
        TurnTotal18,
        TurnTotal20,
        TurnTotal25,
        Grave1,
        Grave2,
        Grave4,
        Capsule3,
        Capsule5,
        Capsule7,
        Capsule9,
        Capsule12,
        Profit1000,
        Profit5000,
        Profit20000,
        Profit100000,
        Profit300000,
        Skill1,
        Skill2,
        Skill3,
        Skill5,
        Skill8,
        Graveless,
        Fever4,
        Critical3,
        Spirit15,
        Spirit30,
        TurnAverage5,
        TurnAverage7,
        TurnAverage9,
        TurnAverage12,
        TurnAverage15,
        Turn16,
        Turn12,
        Turn8,
        Turn4,
        Turn1,
    }

    /// <summary>
    /// 保存ファイル名
    /// </summary>
    public static string FileName()
    {
        return "pm.bin";
    }

    /// <summary>
    /// 保存形式の版
    /// </summary>
    public int Version;

    /// <summary>
    /// 古い版の認証情報 (今は UserData に持つ)
    /// </summary>
    public int UID = -1;
    public string AuthKey;

    #region 表示の更新通知

    /// <summary>
    /// Each event fires from the setter of its property, except the rank and exp events, which only
    /// UpdatePlayerRank raises; a setter fires even when the value is unchanged.
    /// </summary>
    [XmlIgnore] public Action<int, int> UpdateNowStaminaEvent;
    [XmlIgnore] public Action<int> UpdateGoldEvent;
    [XmlIgnore] public Action<int> UpdateJewelEvent;
    [XmlIgnore] public Action<int> UpdateRankEvnet;
    [XmlIgnore] public Action<int, int> UpdateExpEvnet;
    [XmlIgnore] public Action<string> UpdateNameEvent;
    [XmlIgnore] public Action<int> UpdateAvatarMonster;
    [XmlIgnore] public Action<int> UpdateMissionSegment;
    [XmlIgnore] public Action UpdateLastRecoveryDate;

    #endregion

    #region ユーザー

    string name;
    public string Name
    {
        get { return name; }
        set
        {
            name = value;
            if (UpdateNameEvent != null) UpdateNameEvent(name);
        }
    }

    /// <summary>
    /// Exp is a plain field, so changing it notifies nothing; UpdatePlayerRank must be called to
    /// refresh the rank and exp display.
    /// </summary>
    public int Exp;

    /// <summary>
    /// 経験値から求めたランク
    /// </summary>
    public int Rank
    {
        // Rank is not stored: each read sorts and scans the rank masters again.
        get { return CalcPlayerRank(Exp); }
    }

    int gold;
    public int Gold
    {
        get { return gold; }
        set
        {
            gold = value;
            if (UpdateGoldEvent != null) UpdateGoldEvent(gold);
        }
    }

    int jewel;
    /// <summary>
    /// 魔法玉 (ストーン)
    /// </summary>
    public int Jewel
    {
        get { return jewel; }
        set
        {
            jewel = value;
            if (UpdateJewelEvent != null) UpdateJewelEvent(jewel);
        }
    }

    public int MissionPoint;
    public int FriendPoint;
    public int BoxLimit;
    public int GroupID;

    int avatarMonsterID;
    public int AvatarMonsterID
    {
        get { return avatarMonsterID; }
        set
        {
            avatarMonsterID = value;
            if (UpdateAvatarMonster != null) UpdateAvatarMonster(avatarMonsterID);
        }
    }

    public DateTime UserCreated;

    /// <summary>
    /// アカウント作成日時 (UnixTime)
    /// </summary>
    public long UserCreateTime
    {
        get { return Eclair.UnixTime.DateTimeToUnixTime(UserCreated); }
    }

    int missionSegment;
    public int MissionSegment
    {
        get { return missionSegment; }
        set
        {
            missionSegment = value;
            if (UpdateMissionSegment != null) UpdateMissionSegment(missionSegment);
        }
    }

    public GameDefines.eTier UserTier;
    public int PaidPerMonthly;
    public List<int> StoreCampaignIds = new List<int>();

    #endregion

    #region スタミナ

    int nowStamina;
    public int NowStamina
    {
        get { return nowStamina; }
        set
        {
            nowStamina = value;
            // Both stamina setters send the current and maximum together, so a listener always
            // gets the full pair.
            if (UpdateNowStaminaEvent != null) UpdateNowStaminaEvent(nowStamina, maxStamina);
        }
    }

    int maxStamina;
    public int MaxStamina
    {
        get { return maxStamina; }
        set
        {
            maxStamina = value;
            if (UpdateNowStaminaEvent != null) UpdateNowStaminaEvent(nowStamina, maxStamina);
        }
    }

    /// <summary>
    /// LastRecoveryDate の時点でサーバーが持っていたスタミナ
    /// </summary>
    public int ServerStamina;

    /// <summary>
    /// スタミナが1回復する秒数
    /// </summary>
    public int RecoveryTimeFromSec;

    long lastRecoveryDate;
    /// <summary>
    /// スタミナの最終回復日時 (UnixTime)
    /// </summary>
    public long LastRecoveryDate
    {
        get { return lastRecoveryDate; }
        set
        {
            lastRecoveryDate = value;
            if (UpdateLastRecoveryDate != null) UpdateLastRecoveryDate();
        }
    }

    /// <summary>
    /// 上限に達していなければ回復できる
    /// </summary>
    public bool CanStaminaRecovery
    {
        // Uses the current values, so it can be false while recovery is still pending on the
        // server.
        get { return NowStamina < MaxStamina; }
    }

    #endregion

    #region 時刻

    long serverTime;
    /// <summary>
    /// Real time at which serverTime was last assigned; the gap since then is added to give the
    /// game time.
    /// </summary>
    float serverTimeReceivedAt;

    /// <summary>
    /// 最後に受け取ったサーバー時刻 (UnixTime). 以後の経過は GameTimeFromUnixTime で数える
    /// </summary>
    public long ServerTime
    {
        get { return serverTime; }
        set
        {
            serverTime = value;
            // Every assignment restarts the elapsed count from this moment.
            serverTimeReceivedAt = Time.realtimeSinceStartup;
        }
    }

    /// <summary>
    /// 最後に受け取ったサーバー時刻
    /// </summary>
    public DateTime ServerTimeFromDateTime
    {
        get { return Eclair.UnixTime.UnixTimeToDateTime(serverTime); }
    }

    /// <summary>
    /// 今のゲーム内時刻 (UnixTime) : サーバー時刻に受け取ってからの経過秒を足したもの
    /// </summary>
    public long GameTimeFromUnixTime
    {
        // For example serverTime 1000 received at 50.0 seconds, read at 62.7 seconds, gives 1000 +
        // 12 = 1012, since the cast drops the fraction.
        get { return serverTime + (long)(Time.realtimeSinceStartup - serverTimeReceivedAt); }
    }

    public long LatestResultTime;

    #endregion

    #region モンスター

    /// <summary>
    /// Keyed by each monster's PrimaryID.
    /// </summary>
    public SerializableDictionary<int, InventoryModel> Inventories = new SerializableDictionary<int, InventoryModel>();
    public List<int> FavoriteMonsterPrimaryIds = new List<int>();
    public List<int> NewMonsterPrimaryIds = new List<int>();
    public int AceMonsterPrimaryID;
    public List<TeamInventoryModel> TeamList = new List<TeamInventoryModel>();
    public int ActiveTeamIndex;
    public int SortTypeIndex;

    /// <summary>
    /// 所持枠を広げられるか
    /// </summary>
    public bool CanExpansionBox
    {
        // The cap comes from the client constant masters, so those must be loaded before this is
        // read.
        get { return BoxLimit < AbstractManager<PlayerManager>.GetInstance().OtherMasters.ClientConstantMasters.BoxLimit; }
    }

    #endregion

    #region ダンジョン

    public int SelectedDungeonType;
    public int SelectedDungeonId;
    /// <summary>
    /// A non-null, non-empty key marks a dungeon whose result has not been sent; ResetDungeonData
    /// sets it back to null.
    /// </summary>
    public string DungeonKey;

    /// <summary>
    /// 出撃中のヘルパー (保存しない)
    /// </summary>
    [XmlIgnore]
    public FriendMaster HelperMaster;

    public int ClearedDungeonMaxId;

    /// <summary>
    /// 通常ダンジョンで開いているエリアのID. これより小さいエリアはクリア済み
    /// </summary>
    public int ClearedTargetCount;

    public int BonusStone;
    public int BonusKeyType;
    public int BonusEffectStone;
    public List<int> GuerrillaOpenDungeonIDs = new List<int>();
    public List<int> FriendGroupIds = new List<int>();

    #endregion

    #region ミッション

    public List<int> ClientMission = new List<int>();
    public List<int> ClearedClientMissionList = new List<int>();
    public DateTime latestUpdateMissionDate;
    /// <summary>
    /// These two have no initializer and stay null until assigned.
    /// </summary>
    public SerializableDictionary<int, GetMissionListReceived.MissionMaster> HasMissionList;
    public SerializableDictionary<int, GetMailListReceived.Mail> HasMailList;
    public List<GachaLottedMaster> GachaLottedIDs = new List<GachaLottedMaster>();

    #endregion

    #region 端末の設定・状態

    public int MasterVesion;
    public int MasterUpdateVersion;
    public int DailyVersion;
    public int TutorialFlag;
    public int LatestLoginCount;
    public uint CheckPointsFlags;
    public bool IsInvited;
    public bool IsLock;
    public long LockDate;
    public string TransferCode;
    public bool PushEnable;
    public string PushToken;
    public bool BGMEnabled = true;
    public bool SEEnabled = true;
    public bool IsSkipFreeGacha;
    public bool IsSkipRareGacha;
    public bool IsShowTeamOrganizeView;
    public bool IsShowLimitBreakView;

    #endregion

    /// <summary>
    /// ログインの結果を取り込む. モンスターのステータスはマスター取得後の Rebuild で作る
    /// </summary>
    public void Initialize(LoginReceived login)
    {
        Name = login.Name;
        Exp = login.Exp;
        // MaxStamina is set before NowStamina, so the last stamina event sent here carries both
        // new values.
        MaxStamina = login.MaxStamina;
        NowStamina = login.NowStamina;
        // The login value is kept apart as the base for recovery counted from LastRecoveryDate.
        ServerStamina = login.NowStamina;
        RecoveryTimeFromSec = login.RecoveryTime;
        LastRecoveryDate = login.PreviousRecoveryTime;
        // Assigning ServerTime also stamps the receipt time used by GameTimeFromUnixTime.
        ServerTime = login.Header.servertime;
        BoxLimit = login.BoxLimit;
        MissionPoint = login.MissionPoint;
        Gold = login.Gold;
        Jewel = login.StoneNum;
        FriendPoint = login.FriendPoint;
        GroupID = login.GroupID;
        AvatarMonsterID = login.AvatorId;
        AceMonsterPrimaryID = login.LeaderMonsterPrimaryID;
        UserCreated = login.UserCreated;
        ClearedDungeonMaxId = login.DungeonProgress;
        MissionSegment = login.MissionProgress;
        // The server keeps the tutorial steps played, so a user taken over on another device goes on from them.
        TutorialFlag |= login.TutorialId;

        // A new dictionary replaces the old one, so monsters missing from the login list are
        // dropped; if two share a PrimaryID, the later one wins.
        Inventories = new SerializableDictionary<int, InventoryModel>();
        foreach (var monster in login.MonsterList.MonsterList)
        {
            Inventories[monster.PrimaryID] = monster;
            AbstractManager<PlayerManager>.GetInstance().AppendMonsterCollection(monster.MonsterID);
        }
        // The login's team list is taken as it is, not copied here.
        TeamList = login.MonsterTeam.TeamList;
    }

    /// <summary>
    /// 今のマスターで所持モンスターのステータスを作り直す
    /// </summary>
    public void Rebuild()
    {
        foreach (var inventory in Inventories.Values)
        {
            inventory.Rebuild();
        }
    }

    /// <summary>
    /// 古い版で保存したデータを今の版にする
    /// </summary>
    public void Upgrade()
    {
        Version = CurrentVersion;
    }

    /// <summary>
    /// サーバーから受け取ったモンスター一覧を所持モンスターにする.
    /// isReplace なら今の所持モンスターを全て置き換える
    /// </summary>
    public void UpdateInventoryMonsterList(MonsterListMaster monsterList, bool isReplace)
    {
        if (isReplace)
        {
            // Without isReplace, owned monsters stay and only matching PrimaryIDs are overwritten:
            // owned {1, 2} with list {2, 3} gives {1, 2, 3}, while isReplace gives {2, 3}.
            Inventories.Clear();
        }

        foreach (var monster in monsterList.MonsterList)
        {
            // Unlike Initialize, each monster is rebuilt as it comes in, so its stats are ready at
            // once.
            monster.Rebuild();
            Inventories[monster.PrimaryID] = monster;
            AbstractManager<PlayerManager>.GetInstance().AppendMonsterCollection(monster.MonsterID);
        }
    }

    public void UpdateStoreCampaignIds(List<int> ids)
    {
        StoreCampaignIds = ids;
    }

    /// <summary>
    /// どれかのチームに入っているか
    /// </summary>
    public bool IsJoinedTeam(int primaryId)
    {
        // Null entries in the team list are skipped.
        return TeamList.Any(team => team != null && team.PrimaryIds.Contains(primaryId));
    }

    /// <summary>
    /// 経験値に対するランク : 必要経験値に届いている一番上のランク
    /// </summary>
    public int CalcPlayerRank(int exp)
    {
        var masters = AbstractManager<PlayerManager>.GetInstance().OtherMasters.PlayerRankCalcMasters;
        // With no masters, or an empty set of them, rank 1 is returned.
        int rank = 1;
        if (masters == null)
        {
            return rank;
        }

        // The loop never breaks, so the highest rank whose NeedExp is reached wins: with masters
        // {1: 0, 2: 100, 3: 300} and exp 150, rank goes 1 then 2 and stays 2.
        foreach (var pair in masters.OrderBy(a => a.Key))
        {
            if (pair.Value.NeedExp <= exp)
            {
                rank = pair.Key;
            }
        }
        return rank;
    }

    /// <summary>
    /// ランクと、ランク内の経験値を表示に通知する
    /// </summary>
    public void UpdatePlayerRank()
    {
        int rank = Rank;
        if (UpdateRankEvnet != null) UpdateRankEvnet(rank);

        var masters = AbstractManager<PlayerManager>.GetInstance().OtherMasters.PlayerRankCalcMasters;
        // The exp event is skipped when the rank has no master entry.
        if (UpdateExpEvnet != null && masters != null && masters.ContainsKey(rank))
        {
            int currentNeedExp = masters[rank].NeedExp;
            // At the top rank there is no next entry, so the span is 0; otherwise rank 2 at 100,
            // rank 3 at 300 and exp 150 send (50, 200).
            int nextNeedExp = masters.ContainsKey(rank + 1) ? masters[rank + 1].NeedExp : currentNeedExp;
            UpdateExpEvnet(Exp - currentNeedExp, nextNeedExp - currentNeedExp);
        }
    }

    /// <summary>
    /// ダンジョンの途中か (結果をまだ送っていない)
    /// </summary>
    public bool IsPlayedDungeon()
    {
        return !string.IsNullOrEmpty(DungeonKey);
    }

    /// <summary>
    /// 出撃中のダンジョンの情報を消す
    /// </summary>
    public void ResetDungeonData()
    {
        SelectedDungeonType = 0;
        SelectedDungeonId = 0;
        DungeonKey = null;
        HelperMaster = null;
    }

    /// <summary>
    /// 通常ダンジョンのエリアをクリア済みか
    /// </summary>
    public bool IsClearedArea(int areaId)
    {
        // With ClearedTargetCount 5, areas 0 to 4 count as cleared and area 5 is the open one.
        return areaId < ClearedTargetCount;
    }

    /// <summary>
    /// チェックポイント (CheckPointsFlags のビット) を通過済みか
    /// </summary>
    public bool IsCheckedPoint(int point)
    {
        // Point 3 tests mask 8; a C# shift of a uint uses only the low five bits of the count, so
        // point 32 tests bit 0 again.
        return (CheckPointsFlags & (1u << point)) != 0;
    }
}
