// Stand-in for the game server's database: the little the client reads back (the users made, with
// their auth keys, names, stones, gold, stamina, monsters, teams, tickets, transfer codes, friends,
// and what each has received), kept as one JSON file whose path the caller gives, so a second
// start finds the users of the first. A missing file starts with the sample user (data/user.json).
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Unicode;

namespace StandIn
{
    sealed class ServerState
    {
        public static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
            WriteIndented = true,
            Encoder = JavaScriptEncoder.Create(UnicodeRanges.All),
        };

        public int NextUserId;
        public List<User> Users = new List<User>();
        string file;

        public static ServerState Load(string file, string sampleUser)
        {
            ServerState state;
            if (File.Exists(file))
            {
                state = JsonSerializer.Deserialize<ServerState>(File.ReadAllText(file), Options);
            }
            else
            {
                User user = JsonSerializer.Deserialize<User>(sampleUser, Options);
                state = new ServerState { NextUserId = user.UserId + 1 };
                state.Users.Add(user);
            }
            state.file = Path.GetFullPath(file);
            return state;
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file + ".tmp", JsonSerializer.Serialize(this, Options));
            File.Move(file + ".tmp", file, true);
        }
    }

    sealed class User
    {
        public int UserId;
        public string AuthKey = string.Empty;
        public string Name = string.Empty;
        public string TransferCode;
        public string Created = string.Empty;
        public int Exp, Gold, Stone, FriendPoint, MissionPoint;
        public int NowStamina, MaxStamina, BoxLimit, FriendLimit;
        /// <summary>When NowStamina was last right (server time); one point comes back each StaminaSeconds.</summary>
        public long PreviousRecoveryTime;
        public int TutorialId, Avatar, Leader, GroupId, DungeonProgress, MissionProgress;
        public string LastLoginDay = string.Empty;
        public int LoginCount, ContinuityLoginCount;
        public int NextMonsterId = 1;
        public List<Monster> Monsters = new List<Monster>();
        /// <summary>Five teams of four monster ids each.</summary>
        public List<int[]> Teams = new List<int[]>();
        /// <summary>Ticket master id to count.</summary>
        public Dictionary<int, int> Tickets = new Dictionary<int, int>();
        /// <summary>Opened ticket dungeons: ticket_masters_id, limit_count, limit_datetime.</summary>
        public List<JsonObject> LimitTickets = new List<JsonObject>();
        /// <summary>Monster master id to how many were ever got (the picture book).</summary>
        public Dictionary<int, int> Collection = new Dictionary<int, int>();
        /// <summary>Gacha master id to draws made.</summary>
        public Dictionary<int, int> Draws = new Dictionary<int, int>();
        public List<int> Friends = new List<int>(), Requests = new List<int>(), SentRequests = new List<int>();
        public List<int> ReceivedMissions = new List<int>(), ReceivedMails = new List<int>(), RemovedScouts = new List<int>();
        public List<string> UsedSerials = new List<string>();
        /// <summary>Mails sent to this user alone (present codes), in the form of get_mail_list.</summary>
        public List<JsonObject> Mails = new List<JsonObject>();
        /// <summary>Paid purchases (only those a test set up): order_id, product_id, price, set_num, date.</summary>
        public List<JsonObject> Purchases = new List<JsonObject>();
        /// <summary>The dungeon entered last and not yet ended.</summary>
        public DungeonRun Dungeon;
    }

    /// <summary>One owned monster, in the keys InventoryModel reads.</summary>
    sealed class Monster
    {
        public int Id, MonsterMastersId, Exp, Plus, BPlus, SkillRank, IsRebirth, AttributeLevel;
    }

    sealed class DungeonRun
    {
        public string DungeonKey;
        public int DungeonId, DungeonType, TeamId, HelperId;
    }
}
