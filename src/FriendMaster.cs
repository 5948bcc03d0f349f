/*
 * Models one friend or helper entry received from the server, plus the comparers that order such
 * entries in lists. Two methods fill the fields from two different response shapes.
 * ConvertToModelFromGetUserData reads login time as a date, converts it to Unix time, and does not
 * read guerrilla, type or friend point. Both methods rebuild the leader monster when one is
 * present and use -1 for a missing mission segment. GetHelperJson turns the leader into request
 * text, and each nested comparer settles ties by latest login, then by ascending user ID.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// フレンドマスター
/// </summary>
public class FriendMaster
{
    public FriendMaster()
    {
    }

    private int user_masters_id = 0;
    public int UserId { get { return user_masters_id; } private set { user_masters_id = value; } }

    private string name;
    public string Name { get { return name; } private set { name = value; } }

    private int user_monster_lists_id = 0;
    public int MonsterID { get { return user_monster_lists_id; } }

    /// <summary>
    /// Server flag; only the value 1 counts as guerrilla, and any other value does not.
    /// </summary>
    private int guerrilla = 0;
    public bool IsGuerrilla { get { return guerrilla == 1; } }

    private int type;
    public int FriendType { get { return type; } set { type = value; } }  // 0:仲間 1:ゲリラ 2:ヘルパー? 3:仲間のゲリラ

    private int player_rank = 0;
    public int PlayerRank { get { return player_rank; } private set { player_rank = value; } }

    /// <summary>
    /// Unix time; FriendMasterOrderByLatestLoginTime sorts larger values, meaning newer logins,
    /// first.
    /// </summary>
    private long login_time = 0;
    public long LoginTime { get { return login_time; } }

    private int group_id = 0;
    public int GroupId { get { return group_id; } }

    private int friend_point = 0;
    public int FriendPoint { get { return friend_point; } private set { friend_point = value; } }

    /// <summary>
    /// Stays null until a response carries a leader dictionary; GetHelperJson reads from it, so it
    /// needs a leader to be set.
    /// </summary>
    private InventoryModel leader = null;
    public InventoryModel Leader { get { return leader; } set { leader = value; } }

    private int mission_segment;
    public int MissionSegment { get { return mission_segment; } }

    /// <summary>
    /// Overwrites every field it reads. Leader is replaced only when a leader dictionary is
    /// present, so an older leader survives a response without one.
    /// </summary>
    public void ConvertToModel(IDictionary dict)
    {
        user_masters_id = WWWReceivedBaseModel.GetInteger(dict, "user_masters_id");
        user_monster_lists_id = WWWReceivedBaseModel.GetInteger(dict, "user_monster_lists_id");
        name = WWWReceivedBaseModel.GetString(dict, "name");
        guerrilla = WWWReceivedBaseModel.GetInteger(dict, "guerrilla");
        FriendType = WWWReceivedBaseModel.GetInteger(dict, "type");
        player_rank = WWWReceivedBaseModel.GetInteger(dict, "rank");
        login_time = WWWReceivedBaseModel.GetLong(dict, "login_time");
        group_id = WWWReceivedBaseModel.GetInteger(dict, "group_id");
        FriendPoint = WWWReceivedBaseModel.GetInteger(dict, "friend_point");
        IDictionary leaderItem = WWWReceivedBaseModel.GetDictionary(dict, "leader");
        if (leaderItem != null)
        {
            Leader = new InventoryModel();
            Leader.ConvertToModel(leaderItem);

            // ステータスを復元
            Leader.Rebuild();
        }

        // Contains tests for the key itself, so a present key is always read, and only a missing
        // key gives -1.
        if (dict.Contains("mission_segment"))
        {
            mission_segment = WWWReceivedBaseModel.GetInteger(dict, "mission_segment");
        }
        else
        {
            mission_segment = -1;
        }
    }

    /// <summary>
    /// Builds the JSON by hand. The format string starts after the opening brace and the first
    /// quote, and both are prepended afterwards, giving
    /// {"monster_id":5,"exp":120,...,"helper_id":42}. IsRebirth is written as 1 or 0.
    /// </summary>
    public string GetHelperJson()
    {
        string json = string.Format("monster_id\":{0},\"exp\":{1},\"skill_rank\":{2},\"plus\":{3},\"is_rebirth\":{4},\"b_plus\":{5},\"helper_id\":{6}",
            Leader.MonsterID,
            Leader.Exp,
            Leader.SkillRank,
            Leader.Plus,
            Leader.IsRebirth ? 1 : 0,
            Leader.BP,
            user_masters_id);
        json = "{\"" + json + "}";
        return json;
    }


    /// <summary>
    /// Variant for user-data responses: login_time arrives as a date and is stored as Unix time,
    /// while guerrilla, type and friend point keep their earlier values.
    /// </summary>
    public void ConvertToModelFromGetUserData(IDictionary dict)
    {
        user_masters_id = WWWReceivedBaseModel.GetInteger(dict, "user_masters_id");
        user_monster_lists_id = WWWReceivedBaseModel.GetInteger(dict, "user_monster_lists_id");
        name = WWWReceivedBaseModel.GetString(dict, "name");
        player_rank = WWWReceivedBaseModel.GetInteger(dict, "rank");
        login_time = Eclair.UnixTime.DateTimeToUnixTime(WWWReceivedBaseModel.GetDateTime(dict, "login_time"));
        group_id = WWWReceivedBaseModel.GetInteger(dict, "group_id");
        IDictionary leaderItem = WWWReceivedBaseModel.GetDictionary(dict, "leader");
        if (leaderItem != null)
        {
            Leader = new InventoryModel();
            Leader.ConvertToModel(leaderItem);

            // ステータスを復元
            Leader.Rebuild();
        }

        if (dict.Contains("mission_segment"))
        {
            mission_segment = WWWReceivedBaseModel.GetInteger(dict, "mission_segment");
        }
        else
        {
            mission_segment = -1;
        }

    }

    public override string ToString()
    {
        return base.ToString();
    }

    /// <summary>
    /// Puts guerrilla type-1 entries first; entries of the same type are ordered by latest login.
    /// Other mixed pairs are ranked by the type checks below, and any pair they miss is ordered by type.
    /// </summary>
    public class FriendMasterComparer : IComparer<FriendMaster>
    {
        /// <summary>
        /// 比較処理
        /// フレンド・ゲリラ
        /// </summary>
        public int Compare(FriendMaster a, FriendMaster b)
        {
            // A guerrilla of type 1 goes before any non-guerrilla, whatever that entry's type is.
            if (a.IsGuerrilla && a.FriendType == 1 && !(b.IsGuerrilla))
            {
                return -1;
            }

            if (!(a.IsGuerrilla) && b.IsGuerrilla && b.FriendType == 1)
            {
                return 1;
            }

            // Equal types, even with different guerrilla flags, fall back to newest login and then
            // lowest user ID.
            if (a.FriendType == b.FriendType)
            {
                FriendMaster.FriendMasterOrderByLatestLoginTime c = new FriendMaster.FriendMasterOrderByLatestLoginTime();

                return c.Compare(a, b);
            }
            else
            {
                // When both are guerrillas of different types, type 1 beats type 3, and both beat
                // every other type. For example, types 3 and 0 give -1 to the type-3 side.
                if (a.IsGuerrilla && b.IsGuerrilla)
                {
                    if (a.FriendType == 1)
                    {
                        return -1;
                    }
                    else if (b.FriendType == 1)
                    {
                        return 1;
                    }
                    else if (a.FriendType == 3)
                    {
                        return -1;
                    }
                    else if (b.FriendType == 3)
                    {
                        return 1;
                    }
                }
                else
                {
                    // Outside the both-guerrilla case the priority is reversed: type 3 ranks above
                    // type 1.
                    if (a.FriendType == 3)
                    {
                        return -1;
                    }
                    else if (b.FriendType == 3)
                    {
                        return 1;
                    }
                    else if (a.FriendType == 1)
                    {
                        return -1;
                    }
                    else if (b.FriendType == 1)
                    {
                        return 1;
                    }
                }
            }

            // Reached only when the types differ and neither is 1 or 3; the lower type number goes
            // first, so 0 comes before 2.
            return a.FriendType.CompareTo(b.FriendType);
        }
    }

    /// <summary>
    /// Type-2 helpers come first; same-type entries go by latest login, and every other pair
    /// is ordered by type.
    /// </summary>
    public class HelperListComparer : IComparer<FriendMaster>
    {
        /// <summary>
        /// 比較処理
        /// </summary>
        public int Compare(FriendMaster a, FriendMaster b)
        {
            if (a.FriendType == 2 && b.FriendType != 2)
            {
                return -1;
            }
            if (a.FriendType == b.FriendType)
            {
                FriendMaster.FriendMasterOrderByLatestLoginTime c =
                    new FriendMaster.FriendMasterOrderByLatestLoginTime();

                return c.Compare(a, b);
            }
            else
            {
                // At this point a is not type 2, so a type-2 b goes first; any other pair puts the
                // lower type first.
                return b.FriendType == 2 ? 1 : a.FriendType.CompareTo(b.FriendType);
            }
        }
    }

    public class FriendMasterOrderByLatestLoginTime : IComparer<FriendMaster>
    {
        /// <summary>
        /// 比較処理
        /// ログイン時間の新しい順
        /// </summary>
        public int Compare(FriendMaster a, FriendMaster b)
        {
            // Descending by LoginTime: the newer login, with the larger value, returns -1 and
            // sorts first, and equal times go on to the user ID comparison.
            if (a.LoginTime < b.LoginTime)
            {
                return 1;
            }
            else if (a.LoginTime == b.LoginTime)
            {
                FriendMaster.FriendMasterOrderByUserID c = new FriendMaster.FriendMasterOrderByUserID();

                return c.Compare(a, b);
            }

            return -1;
        }
    }

    public class FriendMasterOrderByUserID : IComparer<FriendMaster>
    {
        /// <summary>
        /// 比較処理
        /// IDの若い順
        /// </summary>
        public int Compare(FriendMaster a, FriendMaster b)
        {
            // Ascending user ID; the comparer chain returns 0 only for two entries with the same
            // ID.
            if (a.UserId < b.UserId)
            {
                return -1;
            }
            else if (a.UserId == b.UserId)
            {
                return 0;
            }

            return 1;
        }
    }
}
