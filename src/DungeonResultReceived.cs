using System;
using System.Collections.Generic;
using System.Collections;

[Serializable]
public class DungeonResultReceived : WWWReceivedBaseModel
{
    public const string FileName = "DungeonResultReceived.xml";

    /// <summary>
    /// プレイヤー経験値増加値
    /// </summary>
    private int playerExp;

    /// <summary>
    /// モンスター経験値増加値
    /// </summary>
    private int monsterExp;

    /// <summary>
    /// 獲得ゴールド
    /// </summary>
    private int get_gold;

    /// <summary>
    /// プレイヤー所持ゴールド
    /// </summary>
    private int gold;

    /// <summary>
    /// プレイヤー所持ストーン
    /// </summary>
    private int stone;

    /// <summary>
    /// 初初回クリフラグ(item/reward もチェックすれば分かるが)。1 なら初回クリア
    /// </summary>
    private int is_first_clear;

    /// <summary>
    /// 鍵種別
    /// </summary>
    private int key_type;

    /// <summary>
    /// 加算された鍵ジュエル
    /// </summary>
    private int add_key_jewel;

    /// <summary>
    /// 初回エリアクリアフラグ。 上記と同様。
    /// </summary>
    private int is_first_area_clear;

    /// <summary>
    /// レベルアップフラグ
    /// </summary>
    private int is_levelup;

    /// <summary>
    /// 現在のスタミナ
    /// </summary>
    private int now_stamina;

    /// <summary>
    /// 最大スタミナ
    /// </summary>
    private int max_stamina;

    /// <summary>
    /// 前回スタミナ回復日時(UnixTime)
    /// </summary>
    private long previous_recovery_time;
    /// <summary>
    /// 加算されたフレンドポイント
    /// </summary>
    private int added_friend_point;

    /// <summary>
    /// 現在のフレンドポイント
    /// </summary>
    private int friend_point;

    /// <summary>
    /// リザルト後のチーム状態
    /// </summary>
    private List<InventoryModel> team_monsters_states;

    /// <summary>
    /// ドロップしたモンスターたち
    /// </summary>
    private List<InventoryModel> drops;

    /// <summary>
    /// 見つけたスカウトモンスターid
    /// </summary>
    private List<int> scouts;

    /// <summary>
    /// プレイヤー経験値増加値
    /// </summary>
    /// <value>The player exp.</value>
    public int PlayerExp { get { return this.playerExp; } }
    /// <summary>
    /// モンスター経験値増加値
    /// </summary>
    /// <value>The monster exp.</value>
    public int MonsterExp { get { return this.monsterExp; } }
    /// <summary>
    /// 獲得ゴールド
    /// </summary>
    /// <value>The gained gold.</value>
    public int GetGold { get { return this.get_gold; } }
    /// <summary>
    /// 現在所持しているゴールド
    /// </summary>
    /// <value>The player gold.</value>
    public int PlayerHasGold { get { return this.gold; } }
    /// <summary>
    /// 現在所持しているストーン
    /// </summary>
    /// <value>The player stone.</value>
    public int PlayerHasStone { get { return this.stone; } }
    /// <summary>
    /// 初初回クリフラグ(item/reward もチェックすれば分かるが)。1 なら初回クリア
    /// </summary>
    /// <value><c>true</c> if this instance is first clear; otherwise, <c>false</c>.</value>
    public bool IsFirstClear { get { return this.is_first_clear == 1; } }
    /// <summary>
    /// 鍵種別
    /// </summary>
    public int KeyType { get { return this.key_type; } }
    /// <summary>
    /// 加算された鍵ジュエル
    /// </summary>
    public int AddKeyJewel { get { return this.add_key_jewel; } }
    /// <summary>
    /// 初回エリアクリアフラグ。
    /// </summary>
    /// <value><c>true</c> if this instance is first area clear; otherwise, <c>false</c>.</value>
    public bool IsFirstAreaClear
    {
        get { return this.is_first_area_clear == 1; }
        // The setter ignores its value and only ever raises the flag to 1; assigning false does
        // not clear it.
        set { this.is_first_area_clear = 1; }
    }
    /// <summary>
    /// レベルアップフラグ
    /// </summary>
    public bool IsLevelUp { get { return this.is_levelup == 1; } }
    /// <summary>
    /// 現在のスタミナ
    /// </summary>
    public int NowStamina { get { return this.now_stamina; } }
    /// <summary>
    /// 最大スタミナ
    /// </summary>
    public int MaxStamina { get { return this.max_stamina; } }
    /// <summary>
    /// 前回スタミナ回復日時(UnixTime)
    /// </summary>
    public long PreviousRecoveryTime { get { return this.previous_recovery_time; } }
    /// <summary>
    /// 加算されたフレンドポイント
    /// </summary>
    /// <value>The added friend point.</value>
    public int AddedFriendPoint { get { return this.added_friend_point; } }
    /// <summary>
    /// 現在のフレンドポイント
    /// </summary>
    /// <value>The total friend point.</value>
    public int TotalFriendPoint { get { return this.friend_point; } }
    /// <summary>
    /// リザルト後のチーム状態
    /// </summary>
    public List<InventoryModel> TeamMonstersStates { get { return this.team_monsters_states; } }
    /// <summary>
    /// ドロップしたモンスターたち
    /// </summary>
    public List<InventoryModel> DropMonsterIDs { get { return this.drops; } set { this.drops = value; } }
    /// <summary>
    /// 見つけたスカウトモンスターid
    /// </summary>
    public List<int> ScoutMonsterIDs { get { return this.scouts; } set { this.scouts = value; } }

    /// <summary>
    /// Fills every field from the parsed response body; a key missing from the body leaves whatever
    /// GetInteger or GetLong returns for it, so the flags below count as set only when the value is
    /// exactly 1.
    /// </summary>
    protected override void ConvertToModel(IDictionary body)
    {
        // The server names the player experience gain "rank_exp", not "player_exp"; the wire key
        // and the field name differ on purpose here.
        this.playerExp = GetInteger(body, "rank_exp");
        this.get_gold = GetInteger(body, "get_gold");
        this.monsterExp = GetInteger(body, "monster_exp");
        this.key_type = GetInteger(body, "key_type");
        this.add_key_jewel = GetInteger(body, "add_key_jewel");
        this.is_first_area_clear = GetInteger(body, "is_first_area_clear");
        this.is_first_clear = GetInteger(body, "is_first_clear");
        this.is_levelup = GetInteger(body, "is_levelup");
        this.gold = GetInteger(body, "gold");
        this.stone = GetInteger(body, "stone");
        this.now_stamina = GetInteger(body, "now_stamina");
        this.max_stamina = GetInteger(body, "max_stamina");
        // Stamina recovery time is UnixTime and read as a long, so it must not be narrowed to int.
        this.previous_recovery_time = GetLong(body, "previous_recovery_time");
        this.added_friend_point = GetInteger(body, "added_friend_point");
        this.friend_point = GetInteger(body, "friend_point");

        // The list is always created before parsing, so TeamMonstersStates is empty rather than
        // null when "team_monster_states" is absent.
        this.team_monsters_states = new List<InventoryModel>();
        // The wire key is "team_monster_states" (singular "monster"), unlike the field name.
        IList team_monster_states = GetList(body, "team_monster_states");
        if (team_monster_states != null)
        {
            for (int i = 0; i < team_monster_states.Count; i++)
            {
                // An entry that is not a dictionary becomes null here and is still passed to
                // InventoryModel.ConvertToModel and added to the list.
                IDictionary one = team_monster_states[i] as IDictionary;
                var inventory = new InventoryModel();
                inventory.ConvertToModel(one);
                this.team_monsters_states.Add(inventory);
            }
        }

        //ドロップモンスター
        IList drops = GetList(body, "drops");
        // Created before the null check so DropMonsterIDs is an empty list, not null, when the
        // server sends no drops.
        this.drops = new List<InventoryModel>();
        if (drops != null)
        {
            for (int i = 0; i < drops.Count; i++)
            {
                IDictionary one = drops[i] as IDictionary;
                var invaentoryModel = new InventoryModel();
                invaentoryModel.ConvertToModel(one);
                this.drops.Add(invaentoryModel);
            }

        }

        //スカウトモンスター
        IList scouts = GetList(body, "scouts");
        // Created before the null check so ScoutMonsterIDs is empty rather than null when "scouts"
        // is absent.
        this.scouts = new List<int>();
        if (scouts != null)
        {
            for (int i = 0; i < scouts.Count; i++)
            {
                // IDs may arrive as numbers or strings, so each is turned into text and parsed;
                // entries that do not parse as Int32 are skipped rather than failing the whole
                // result.
                string scoutMonsterID = scouts[i].ToString();
                int i_scountMonsterID;
                if (Int32.TryParse(scoutMonsterID, out i_scountMonsterID))
                {
                    this.scouts.Add(i_scountMonsterID);
                }
            }
        }

        // Runs after all fields are set and passes the whole body, so the player manager can
        // refresh bonus masters from the same result response.
        AbstractManager<PlayerManager>.GetInstance().UpdateBonusMasters(body);
    }
}
