// Stand-in for the game server's dungeon paths (dungeon/): the helpers to pick from, the dungeon
// data (stamina spent, a new dungeon key, the waves of enemies in data/samples.json), continuing
// for stones, and the result (the dungeon's exp and gold, exp for the team, the sample drops,
// friend points for the helper, the player rank from player_rank_calc_masters).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace StandIn
{
    sealed partial class Api
    {
        /// <summary>eDungeonTypeMaster to the prefix of its master tables (dungeon_masters, weekly_dungeon_masters, ...).</summary>
        static readonly Dictionary<int, string> DungeonTables = new Dictionary<int, string>
        {
            { 1, "" }, { 2, "weekly_" }, { 3, "guerrilla_" }, { 4, "special_" }, { 5, "ticket_" }, { 6, "grade_certification_" },
        };

        void DungeonRoutes()
        {
            routes["dungeon/get_dungeon_data.php"] = call => DungeonData(call, 1);
            routes["dungeon/get_weekly_dungeon_data.php"] = call => DungeonData(call, 2);
            routes["dungeon/get_guerrilla_dungeon_data.php"] = call => DungeonData(call, 3);
            routes["dungeon/get_special_dungeon_data.php"] = call => DungeonData(call, 4);
            routes["dungeon/get_ticket_dungeon_data.php"] = call => DungeonData(call, 5);
            routes["dungeon/get_grade_dungeon_data.php"] = call => DungeonData(call, 6);
            routes["dungeon/dungeon_result.php"] = DungeonResult;
            routes["dungeon/dungeon_continue.php"] = call =>
            {
                Spend(ref call.Me.Stone, Constant("continue_point"), "魔法玉");
                return new JsonObject { ["stone"] = call.Me.Stone };
            };
            // Friends (type 2, which the game reads as a friend) and the sample players marked helper (type 0, any other).
            routes["dungeon/get_helper_list.php"] = call =>
            {
                JsonArray helpers = Profiles(call.Me.Friends, 2);
                foreach (JsonObject player in Sample("players").Where(p => p["helper"].GetValue<bool>() && !call.Me.Friends.Contains(Int(p, "user_masters_id"))))
                    helpers.Add(Profile(Int(player, "user_masters_id"), 0));
                return new JsonObject { ["helper_list"] = helpers };
            };
        }

        JsonObject DungeonMaster(int type, int id)
        {
            string prefix;
            JsonObject dungeon = DungeonTables.TryGetValue(type, out prefix) ? Row(prefix + "dungeon_masters", id) : null;
            if (dungeon == null) throw new Refused("ダンジョンがありません: " + id);
            return dungeon;
        }

        JsonObject DungeonData(Call call, int type)
        {
            User user = call.Me;
            int id = call.Int("dungeon_id");
            JsonObject dungeon = DungeonMaster(type, id);
            JsonObject sample = Sample("dungeons").FirstOrDefault(d => Int(d, "dungeon_id") == id);
            if (sample == null) throw new Refused("ダンジョンがありません: " + id);
            Recover(user);
            Spend(ref user.NowStamina, Int(dungeon, "stamina"), "スタミナ");
            JsonObject limit = user.LimitTickets.FirstOrDefault(t => Int(t, "ticket_masters_id") == call.Int("ticket_masters_id"));
            if (limit != null) limit["limit_count"] = Math.Max(0, Int(limit, "limit_count") - 1);
            string helperData = call.Str("helper_data");
            user.Dungeon = new DungeonRun
            {
                DungeonKey = Guid.NewGuid().ToString("N"),
                DungeonId = id,
                DungeonType = type,
                TeamId = call.Int("team_id"),
                HelperId = helperData.Length > 0 ? Int(JsonNode.Parse(helperData), "helper_id") : 0,
            };
            JsonArray waves = sample["waves"].DeepClone().AsArray();
            return new JsonObject
            {
                ["dungeon_key"] = user.Dungeon.DungeonKey,
                ["dungeon_id"] = id,
                ["is_bonus"] = 0,
                ["is_bonus_reset"] = 0,
                ["bonus_type"] = 0,
                ["bonus_round_count"] = 0,
                ["bonus_waves"] = new JsonArray(),
                ["stamina"] = user.NowStamina,
                ["previous_recovery_time"] = user.PreviousRecoveryTime,
                ["friend_point"] = user.FriendPoint,
                ["wave_count"] = waves.Count,
                ["waves"] = waves,
            };
        }

        JsonObject DungeonResult(Call call)
        {
            User user = call.Me;
            DungeonRun run = user.Dungeon != null && user.Dungeon.DungeonKey == call.Str("dungeon_key") ? user.Dungeon : null;
            int type = run != null ? run.DungeonType : call.Int("dungeon_type");
            if (!DungeonTables.ContainsKey(type)) type = 1;
            int id = call.Int("dungeon_id");
            JsonObject dungeon = DungeonMaster(type, id);
            JsonObject area = Row(DungeonTables[type] + "dungeon_area_masters", Int(dungeon, "area_masters_id"));
            JsonObject sample = Sample("dungeons").FirstOrDefault(d => Int(d, "dungeon_id") == id) ?? new JsonObject();

            int oldRank = Int(RankRow(user.Exp), "rank");
            int gold = (area == null ? 0 : Int(area, "clear_gold")) + Int(sample, "gold");
            int monsterExp = Int(sample, "monster_exp");
            user.Exp += Int(dungeon, "player_exp");
            user.Gold += gold;

            int[] team = user.Teams[run != null && run.TeamId >= 0 && run.TeamId < user.Teams.Count ? run.TeamId : 0];
            List<Monster> members = user.Monsters.Where(m => team.Contains(m.Id)).ToList();
            foreach (Monster member in members)
                member.Exp = Math.Min(member.Exp + monsterExp, Int(MonsterMaster(member.MonsterMastersId), "max_exp"));

            var drops = new List<Monster>();
            foreach (JsonNode drop in sample["drops"]?.AsArray() ?? new JsonArray())
                if (user.Monsters.Count < user.BoxLimit) drops.Add(AddMonster(user, drop.GetValue<int>()));

            bool firstClear = type == 1 && id > user.DungeonProgress;
            bool firstAreaClear = firstClear && !Table("dungeon_masters").Any(d => Int(d, "area_masters_id") == Int(dungeon, "area_masters_id") && Int(d, "id") > id);
            if (firstClear) user.DungeonProgress = id;

            JsonObject rank = RankRow(user.Exp);
            bool levelUp = Int(rank, "rank") > oldRank;
            if (levelUp)
            {
                user.MaxStamina = Int(rank, "stamina");
                user.NowStamina = Math.Max(user.NowStamina, user.MaxStamina);
                user.PreviousRecoveryTime = Now;
            }
            JsonObject helper = run != null && run.HelperId != 0 ? Profile(run.HelperId, 0) : null;
            int helperPoint = helper == null ? 0 : Int(helper, "friend_point");
            user.FriendPoint += helperPoint;
            user.Dungeon = null;
            return new JsonObject
            {
                ["rank_exp"] = Int(dungeon, "player_exp"),
                ["get_gold"] = gold,
                ["monster_exp"] = monsterExp,
                ["key_type"] = 0,
                ["add_key_jewel"] = 0,
                ["is_first_area_clear"] = firstAreaClear ? 1 : 0,
                ["is_first_clear"] = firstClear ? 1 : 0,
                ["is_levelup"] = levelUp ? 1 : 0,
                ["gold"] = user.Gold,
                ["stone"] = user.Stone,
                ["now_stamina"] = user.NowStamina,
                ["max_stamina"] = user.MaxStamina,
                ["previous_recovery_time"] = user.PreviousRecoveryTime,
                ["added_friend_point"] = helperPoint,
                ["friend_point"] = user.FriendPoint,
                ["team_monster_states"] = MonsterList(members),
                ["drops"] = MonsterList(drops),
                ["scouts"] = new JsonArray(),
            };
        }
    }
}
