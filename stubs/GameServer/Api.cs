// Stand-in for the game server's request handling: a table of path -> handler (filled by the
// Api*.cs files, one per group of paths), the header every reply carries and the helpers the
// handlers share. A handler reads the posted form and answers the body keys the client's
// ...Received class reads; Refused answers a non-zero res with a message the client shows.
// Header: res 0, servertime now in the client's convention (seconds since 1970-01-01 09:00 UTC,
// Eclair.UnixTime), msg, master_update 0 (the client gets the masters when it logs in).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace StandIn
{
    sealed class Refused : Exception
    {
        /// <summary>res % 100 is what the client acts on; 10 is none of its special codes (1, 2, 3, 49).</summary>
        public const int Res = 9010;
        public Refused(string message) : base(message) { }
    }

    /// <summary>One request: the posted fields and the user they name (user_id and key).</summary>
    sealed class Call
    {
        public readonly Dictionary<string, string> Form;
        readonly User user;

        public Call(Dictionary<string, string> form, User user)
        {
            Form = form;
            this.user = user;
        }

        public User Me { get { if (user == null) throw new Refused("ユーザー情報が見つかりません"); return user; } }

        public string Str(string name)
        {
            string value;
            return Form.TryGetValue(name, out value) ? value : string.Empty;
        }

        public int Int(string name)
        {
            int value;
            return int.TryParse(Str(name), out value) ? value : 0;
        }
    }

    sealed partial class Api
    {
        delegate JsonObject Handler(Call call);

        /// <summary>Seconds for one point of stamina to come back (the login's recovery_time).</summary>
        const int StaminaSeconds = 300;

        readonly Dictionary<string, Handler> routes = new Dictionary<string, Handler>();
        readonly string url;
        readonly ServerState state;
        readonly byte[] masterFile, areaBundle;
        readonly string bannerFolder;
        /// <summary>data/user.json: the sample user every new user starts as.</summary>
        readonly string sampleUser;
        readonly JsonObject master, samples;
        public readonly HashSet<string> PaidOrders = new HashSet<string>();
        static readonly JsonSerializerOptions Compact = new JsonSerializerOptions(ServerState.Options) { WriteIndented = false };

        public Api(string url, string data, ServerState state)
        {
            this.url = url;
            this.state = state;
            masterFile = File.ReadAllBytes(Path.Combine(data, "master.json"));
            master = JsonNode.Parse(masterFile).AsObject();
            samples = JsonNode.Parse(File.ReadAllText(Path.Combine(data, "samples.json"))).AsObject();
            areaBundle = File.ReadAllBytes(Path.Combine(data, "area.unity3d"));
            bannerFolder = Path.Combine(data, "banner");
            sampleUser = File.ReadAllText(Path.Combine(data, "user.json"));
            TitleRoutes();
            MonsterRoutes();
            DungeonRoutes();
            FriendRoutes();
            ShopRoutes();
            MissionRoutes();
        }

        public byte[] Answer(string path, Dictionary<string, string> form, out string type)
        {
            // The downloads named in get_data_base and area_asset_download.
            type = "application/octet-stream";
            if (path == "downloads/master.json") return masterFile;
            if (path == "downloads/daily.json") return Encoding.UTF8.GetBytes("{}");
            if (path.StartsWith("asset/bundle/", StringComparison.Ordinal)) return areaBundle;
            if (path.StartsWith("banner/", StringComparison.Ordinal)) return File.ReadAllBytes(Path.Combine(bannerFolder, Path.GetFileName(path)));

            type = "application/json";
            var reply = new JsonObject { ["res"] = 0, ["servertime"] = Now, ["msg"] = string.Empty, ["master_update"] = 0 };
            Handler handler;
            if (routes.TryGetValue(path, out handler))
            {
                int id;
                int.TryParse(form.TryGetValue("user_id", out string uid) ? uid : null, out id);
                string key = form.TryGetValue("key", out string k) ? k : null;
                User user = state.Users.FirstOrDefault(u => u.UserId == id && u.AuthKey == key);
                try
                {
                    JsonObject body = handler(new Call(form, user));
                    if (body != null)
                        foreach (var pair in body.ToList())
                        {
                            body.Remove(pair.Key);
                            reply[pair.Key] = pair.Value;
                        }
                    state.Save();
                }
                catch (Refused refused)
                {
                    reply["res"] = Refused.Res;
                    reply["msg"] = refused.Message;
                }
                catch (Exception e)
                {
                    // A post the stand-in cannot read (or a fault of its own): logged, and refused.
                    Console.Error.WriteLine("GameServer: " + path + ": " + e);
                    reply["res"] = Refused.Res;
                    reply["msg"] = "サーバーで処理できませんでした";
                }
            }
            else
            {
                Console.Error.WriteLine("GameServer: unknown path " + path);
            }
            return Encoding.UTF8.GetBytes(reply.ToJsonString(Compact));
        }

        #region Time

        /// <summary>Now as the client counts server time: seconds since 1970-01-01 09:00 UTC.</summary>
        static long Now { get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 9 * 3600; } }

        /// <summary>A date the client parses (DateTime.TryParse) and reads in the device's time zone: the
        /// machine's local time, as the client here runs on the same machine.</summary>
        static string Date(TimeSpan fromNow)
        {
            return DateTime.Now.Add(fromNow).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        #endregion

        #region Sample and master data

        static JsonObject Copy(JsonNode node)
        {
            return node.DeepClone().AsObject();
        }

        static int Int(JsonNode node, string key)
        {
            JsonNode value = node[key];
            return value == null ? 0 : value.GetValue<int>();
        }

        IEnumerable<JsonObject> Sample(string name)
        {
            return samples[name].AsArray().Select(n => n.AsObject());
        }

        IEnumerable<JsonObject> Table(string name)
        {
            return master[name].AsArray().Select(n => n.AsObject());
        }

        /// <summary>The master row whose id is id, or null.</summary>
        JsonObject Row(string table, int id)
        {
            return Table(table).FirstOrDefault(r => Int(r, "id") == id);
        }

        JsonObject MonsterMaster(int id)
        {
            JsonObject row = Row("monster_masters", id);
            if (row == null) throw new Refused("モンスターのデータがありません: " + id);
            return row;
        }

        /// <summary>A value of client_constant_masters (stones per stamina recovery, ...).</summary>
        int Constant(string name)
        {
            return Table("client_constant_masters").Where(r => (string)r["variable_name"] == name).Select(r => Int(r, "variable_value")).First();
        }

        /// <summary>The player rank for exp: the highest rank whose need_exp is reached.</summary>
        JsonObject RankRow(int exp)
        {
            return Table("player_rank_calc_masters").Where(r => Int(r, "need_exp") <= exp).OrderBy(r => Int(r, "rank")).Last();
        }

        #endregion

        #region Users and monsters

        User NewUser(string name)
        {
            User user = JsonSerializer.Deserialize<User>(sampleUser, ServerState.Options);
            user.UserId = state.NextUserId++;
            user.AuthKey = Guid.NewGuid().ToString("N");
            user.Name = name;
            user.TransferCode = null;
            user.TutorialId = 0;
            user.Created = Date(TimeSpan.Zero);
            user.PreviousRecoveryTime = Now;
            state.Users.Add(user);
            return user;
        }

        static JsonNode ToNode(object value)
        {
            return JsonSerializer.SerializeToNode(value, ServerState.Options);
        }

        static JsonArray MonsterList(IEnumerable<Monster> monsters)
        {
            return new JsonArray(monsters.Select(m => ToNode(m)).ToArray());
        }

        /// <summary>The keys MonsterListMaster and MonsterTeamMaster read: every owned monster, every team.</summary>
        static JsonObject Inventory(User user, JsonObject body)
        {
            body["monster_list"] = MonsterList(user.Monsters);
            // A team is its four places: the team screens read all four.
            body["team"] = ToNode(user.Teams);
            return body;
        }

        static Monster AddMonster(User user, int masterId, int exp = 0, int plus = 0, int skillRank = 1)
        {
            var monster = new Monster { Id = user.NextMonsterId++, MonsterMastersId = masterId, Exp = exp, Plus = plus, SkillRank = skillRank, AttributeLevel = 1 };
            user.Monsters.Add(monster);
            int count;
            user.Collection.TryGetValue(masterId, out count);
            user.Collection[masterId] = count + 1;
            return monster;
        }

        static Monster Owned(User user, int id)
        {
            Monster monster = user.Monsters.FirstOrDefault(m => m.Id == id);
            if (monster == null) throw new Refused("モンスターが見つかりません: " + id);
            return monster;
        }

        /// <summary>Takes the monsters away (none of them stands in a team).</summary>
        static void RemoveMonsters(User user, IEnumerable<Monster> monsters)
        {
            foreach (Monster monster in monsters.ToList()) user.Monsters.Remove(monster);
        }

        /// <summary>The posted monster ids under names (0 or empty is no monster), owned, each once.</summary>
        static List<Monster> Materials(Call call, User user, IEnumerable<string> names)
        {
            return names.Select(call.Int).Where(id => id > 0).Distinct().Select(id => Owned(user, id)).ToList();
        }

        static void Spend(ref int have, int cost, string what)
        {
            if (have < cost) throw new Refused(what + "が足りません");
            have -= cost;
        }

        /// <summary>Brings the stamina up to now: a point each StaminaSeconds, up to the maximum.</summary>
        static void Recover(User user)
        {
            long now = Now;
            if (user.NowStamina >= user.MaxStamina)
            {
                user.PreviousRecoveryTime = now;
                return;
            }
            long points = (now - user.PreviousRecoveryTime) / StaminaSeconds;
            user.NowStamina = (int)Math.Min(user.MaxStamina, user.NowStamina + points);
            user.PreviousRecoveryTime = user.NowStamina >= user.MaxStamina ? now : user.PreviousRecoveryTime + points * StaminaSeconds;
        }

        static JsonArray TicketList(User user)
        {
            return new JsonArray(user.Tickets.Where(t => t.Value > 0)
                .Select(t => (JsonNode)new JsonObject { ["ticket_masters_id"] = t.Key, ["current_number"] = t.Value }).ToArray());
        }

        static JsonArray LimitTicketList(User user)
        {
            return new JsonArray(user.LimitTickets.Select(t => t.DeepClone()).ToArray());
        }

        /// <summary>Uses one ticket of the type (TicketMaster.eTicketType) the user holds.</summary>
        int UseTicket(User user, int ticketType)
        {
            int id = user.Tickets.Where(t => t.Value > 0).Select(t => t.Key)
                .FirstOrDefault(t => Row("ticket_masters", t) != null && Int(Row("ticket_masters", t), "ticket_type") == ticketType);
            if (id == 0) throw new Refused("チケットがありません");
            user.Tickets[id]--;
            return id;
        }

        #endregion
    }
}
