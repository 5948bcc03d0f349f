// Stand-in for the game server's monster paths (monster/, gacha/, scout/, ticket/get_gacha_ticket):
// team and leader, picture book, training, evolution, limit break, coupling and selling by the
// masters in data/master.json; gachas drawn in turn from the pools of data/samples.json; scouts.
// Plain stand-in answers: gold costs come from the masters (training: TrainingGold per material and
// level of the base, as the client's check shows it), and no rule of the real server (bonuses,
// success rates) is worked out.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace StandIn
{
    sealed partial class Api
    {
        const int TrainingGold = 10, MaxPlus = 300;
        static readonly string[] FiveMaterials = { "material1_id", "material2_id", "material3_id", "material4_id", "material5_id" };

        void MonsterRoutes()
        {
            routes["monster/set_deck.php"] = SetDeck;
            routes["monster/set_leader.php"] = call => { call.Me.Leader = Owned(call.Me, call.Int("primary_id")).Id; return null; };
            routes["monster/get_picturebook.php"] = call => new JsonObject
            {
                ["picturebook"] = string.Join(";", call.Me.Collection.OrderBy(c => c.Key).Select(c => c.Key + "," + c.Value + ",1")),
            };
            routes["monster/training.php"] = Training;
            routes["monster/evolution.php"] = Evolution;
            routes["monster/over_limit.php"] = LimitBreak;
            routes["monster/combination.php"] = Combination;
            routes["monster/sell.php"] = Sell;
            routes["gacha/get_gacha_list.php"] = call => new JsonObject
            {
                ["gacha_lists"] = new JsonArray(Sample("gachas").Select(g => (JsonNode)new JsonObject
                {
                    ["id"] = Int(g, "id"),
                    ["campaign_target_masters_id"] = Int(g, "campaign_target_masters_id"),
                    ["open_datetime"] = (string)g["open_datetime"],
                    ["close_datetime"] = (string)g["close_datetime"],
                    ["lottery_count"] = call.Me.Draws.TryGetValue(Int(g, "id"), out int draws) ? draws : 0,
                }).ToArray()),
            };
            routes["gacha/get_gacha_normal.php"] = call => Gacha(call.Me, call.Int("gacha_masters_id"), call.Int("lottery_num"));
            routes["gacha/get_gacha_friend.php"] = call => Gacha(call.Me, call.Int("gacha_masters_id"), call.Int("lottery_num"));
            // lottery_type 1 is one draw, 2 the continuous draw of continuity_lottery_count.
            routes["gacha/get_gacha_rare.php"] = call =>
            {
                JsonObject gacha = GachaMaster(call.Int("gacha_masters_id"));
                return Gacha(call.Me, Int(gacha, "id"), call.Int("lottery_type") == 2 ? Int(gacha, "continuity_lottery_count") : 1);
            };
            routes["ticket/get_gacha_ticket.php"] = GachaTicket;
            routes["scout/scout_list.php"] = call => new JsonObject
            {
                ["scout_list"] = new JsonArray(Scouts(call.Me).Select(s => (JsonNode)new JsonObject
                {
                    ["scout_id"] = Int(s, "scout_id"),
                    ["monster_id"] = Int(s, "monster_id"),
                    ["plus"] = Int(s, "plus"),
                    ["skill_id"] = Int(s, "skill_id"),
                    ["skill_rank"] = Int(s, "skill_rank"),
                    ["price"] = Int(s, "price"),
                    ["state"] = 1,
                    ["exp"] = Int(s, "exp"),
                    ["is_expiration"] = 0,
                    ["limit_datetime"] = Date(TimeSpan.FromHours(Int(s, "hours_left"))),
                }).ToArray()),
            };
            routes["scout/scout_monster.php"] = BuyScout;
            routes["scout/scout_cancel.php"] = call => { call.Me.RemovedScouts.Add(Int(Scout(call.Me, call.Int("scout_id")), "scout_id")); return null; };
        }

        JsonObject SetDeck(Call call)
        {
            User user = call.Me;
            int deck = call.Int("deck_id");
            if (deck < 0 || deck >= user.Teams.Count) throw new Refused("チームがありません: " + deck);
            int[] team = new[] { "monster_id1", "monster_id2", "monster_id3", "monster_id4" }.Select(call.Int).ToArray();
            foreach (int id in team.Where(id => id > 0)) Owned(user, id);
            user.Teams[deck] = team;
            return null;
        }

        /// <summary>The base gets the materials' training_exp (to its max_exp) and their plus (to MaxPlus).</summary>
        JsonObject Training(Call call)
        {
            User user = call.Me;
            Monster baseMonster = Owned(user, call.Int("base_id"));
            List<Monster> materials = Materials(call, user, FiveMaterials).Where(m => m != baseMonster).ToList();
            if (materials.Count == 0) throw new Refused("素材のモンスターを選んでください");
            Spend(ref user.Gold, TrainingGold * Level(baseMonster) * materials.Count, "ゴールド");
            var details = new JsonArray();
            int addExp = 0;
            foreach (Monster material in materials)
            {
                int exp = Int(MonsterMaster(material.MonsterMastersId), "training_exp");
                addExp += exp;
                details.Add(new JsonObject
                {
                    ["monster_id"] = material.MonsterMastersId,
                    ["add_exp"] = exp,
                    ["bonus"] = 0,
                    ["plus"] = material.Plus,
                    ["is_friend"] = 0,
                    ["friend_name"] = string.Empty,
                    ["plus_flg"] = material.Plus > 0 ? 1 : 0,
                });
            }
            baseMonster.Exp = Math.Min(baseMonster.Exp + addExp, Int(MonsterMaster(baseMonster.MonsterMastersId), "max_exp"));
            baseMonster.Plus = Math.Min(baseMonster.Plus + materials.Sum(m => m.Plus), MaxPlus);
            RemoveMonsters(user, materials);
            return Inventory(user, new JsonObject { ["details"] = details, ["add_exp"] = addExp, ["gold"] = user.Gold, ["sum_bonus"] = 0 });
        }

        /// <summary>The level the client shows for the monster's exp: the highest whose total exp it has, on the client's
        /// curve (GammaHelper: max_exp x rate^exp_gamma, rate (level - 1) / (max_level - 1), each to three places).</summary>
        int Level(Monster monster)
        {
            JsonObject master = MonsterMaster(monster.MonsterMastersId);
            int maxLevel = Int(master, "max_level"), level = 1;
            while (level < maxLevel && monster.Exp >= (int)Places3((float)Math.Pow(Places3((float)level / (maxLevel - 1)), master["exp_gamma"].GetValue<float>()) * Int(master, "max_exp")))
                level++;
            return level;
        }

        static float Places3(float value)
        {
            return (float)Math.Round(value * 1000f, MidpointRounding.ToEven) / 1000f;
        }

        /// <summary>evolution_masters_id names the recipe; the base becomes its result at level 1, the materials go.</summary>
        JsonObject Evolution(Call call)
        {
            User user = call.Me;
            Monster baseMonster = Owned(user, call.Int("base_id"));
            JsonObject recipe = Row("evolution_masters", call.Int("evolution_masters_id"));
            if (recipe == null || Int(recipe, "base_monster_mastesrs_id") != baseMonster.MonsterMastersId)
                throw new Refused("このモンスターは進化できません");
            List<Monster> materials = Materials(call, user, FiveMaterials).Where(m => m != baseMonster).ToList();
            Spend(ref user.Gold, Int(recipe, "cost"), "ゴールド");
            RemoveMonsters(user, materials);
            baseMonster.MonsterMastersId = Int(recipe, "result_monster_masters_id");
            baseMonster.Exp = 0;
            user.Collection[baseMonster.MonsterMastersId] = user.Collection.TryGetValue(baseMonster.MonsterMastersId, out int count) ? count + 1 : 1;
            return Inventory(user, new JsonObject { ["gold"] = user.Gold });
        }

        /// <summary>Each material with a limit_break_masters row for the base adds its append_bp (to limit_break_max), for its gold.</summary>
        JsonObject LimitBreak(Call call)
        {
            User user = call.Me;
            Monster baseMonster = Owned(user, call.Int("main_primary_id"));
            List<Monster> materials = Materials(call, user, Enumerable.Range(1, 5).Select(i => "material_primary_id_0" + i)).Where(m => m != baseMonster).ToList();
            var rows = materials.Select(m => Table("limit_break_masters").FirstOrDefault(r =>
                Int(r, "base_monster_masters_id") == baseMonster.MonsterMastersId && Int(r, "material_monster_masters_id") == m.MonsterMastersId)).ToList();
            if (materials.Count == 0 || rows.Contains(null)) throw new Refused("限界突破できない組み合わせです");
            // Each row's gold grows a tenth per BP the base has, as the client's partner select shows it.
            Spend(ref user.Gold, rows.Sum(r => (int)(Int(r, "gold") + baseMonster.BPlus * Int(r, "gold") * 0.1f)), "ゴールド");
            baseMonster.BPlus = Math.Min(baseMonster.BPlus + rows.Sum(r => Int(r, "append_bp")), Int(MonsterMaster(baseMonster.MonsterMastersId), "limit_break_max"));
            RemoveMonsters(user, materials);
            return Inventory(user, new JsonObject { ["detail"] = ToNode(baseMonster), ["gold"] = user.Gold });
        }

        /// <summary>The two monsters (and the ticket monster, if any) go; the couple_masters result comes.</summary>
        JsonObject Combination(Call call)
        {
            User user = call.Me;
            Monster first = Owned(user, call.Int("primary_id1")), second = Owned(user, call.Int("primary_id2"));
            JsonObject recipe = Table("couple_masters").FirstOrDefault(r =>
                (Int(r, "base_monster_masters_id") == first.MonsterMastersId && Int(r, "material_monster_masters_id") == second.MonsterMastersId) ||
                (Int(r, "base_monster_masters_id") == second.MonsterMastersId && Int(r, "material_monster_masters_id") == first.MonsterMastersId));
            if (first == second || recipe == null) throw new Refused("この組み合わせでは配合できません");
            // The client's selects let a team's member through: it stays in its team.
            if (user.Teams.Any(team => team.Contains(first.Id) || team.Contains(second.Id))) throw new Refused("チームのモンスターは配合できません");
            var gone = new List<Monster> { first, second };
            if (call.Int("primary_idticket") > 0) gone.Add(Owned(user, call.Int("primary_idticket")));
            Spend(ref user.Gold, Int(recipe, "cost"), "ゴールド");
            RemoveMonsters(user, gone);
            AddMonster(user, Int(recipe, "result_monster_masters_id"));
            return Inventory(user, new JsonObject { ["gold"] = user.Gold, ["is_success"] = 1 });
        }

        /// <summary>user_monster_list_ids is "3,8,12"; each sells for a tenth of its master's price, as the client's sale check shows (GameDefines.CalcSellPrice).</summary>
        JsonObject Sell(Call call)
        {
            User user = call.Me;
            List<Monster> sold = call.Str("user_monster_list_ids").Split(',', StringSplitOptions.RemoveEmptyEntries)
                .Select(id => Owned(user, int.TryParse(id, out int i) ? i : 0)).Distinct().ToList();
            if (sold.Count == 0) throw new Refused("売却するモンスターを選んでください");
            int gold = sold.Sum(m => Int(MonsterMaster(m.MonsterMastersId), "price") / 10);
            user.Gold += gold;
            RemoveMonsters(user, sold);
            return Inventory(user, new JsonObject { ["user_gold"] = user.Gold, ["get_gold"] = gold });
        }

        JsonObject GachaMaster(int id)
        {
            JsonObject gacha = Row("gacha_event_masters", id);
            if (gacha == null || !Sample("gachas").Any(g => Int(g, "id") == id)) throw new Refused("このガチャは開催していません");
            return gacha;
        }

        /// <summary>
        /// count draws of the gacha, paid as its spend_type says (1 mission points, 2 stones, 3 friend
        /// points): spend_value_continuity for a draw of continuity_lottery_count, else
        /// spend_value_single each. The monsters come in turn from the gacha's pool.
        /// </summary>
        JsonObject Gacha(User user, int gachaId, int count)
        {
            JsonObject gacha = GachaMaster(gachaId);
            count = Math.Max(1, count);
            int cost = count > 1 && count == Int(gacha, "continuity_lottery_count") ? Int(gacha, "spend_value_continuity") : Int(gacha, "spend_value_single") * count;
            CheckBox(user, count);
            switch (Int(gacha, "spend_type"))
            {
                case 1: Spend(ref user.MissionPoint, cost, "ミッションポイント"); break;
                case 2: Spend(ref user.Stone, cost, "魔法玉"); break;
                case 3: Spend(ref user.FriendPoint, cost, "フレンドポイント"); break;
                default: throw new Refused("このガチャはチケットで引きます");
            }
            return Draw(user, gachaId, count);
        }

        /// <summary>A gacha ticket (ticket_type 3) draws lottery_num times from the gacha its masters_id names.</summary>
        JsonObject GachaTicket(Call call)
        {
            User user = call.Me;
            int ticketId = call.Int("ticket_masters_id"), count = Math.Max(1, call.Int("lottery_num"));
            JsonObject ticket = Row("ticket_masters", ticketId);
            if (ticket == null || Int(ticket, "ticket_type") != 3) throw new Refused("ガチャチケットではありません");
            CheckBox(user, count);
            int have = user.Tickets.TryGetValue(ticketId, out int n) ? n : 0;
            Spend(ref have, count, "チケット");
            user.Tickets[ticketId] = have;
            return Draw(user, Int(GachaMaster(Int(ticket, "masters_id")), "id"), count);
        }

        static void CheckBox(User user, int adding)
        {
            if (user.Monsters.Count + adding > user.BoxLimit) throw new Refused("モンスターボックスがいっぱいです");
        }

        JsonObject Draw(User user, int gachaId, int count)
        {
            JsonArray pool = Sample("gachas").First(g => Int(g, "id") == gachaId)["pool"].AsArray();
            int drawn = user.Draws.TryGetValue(gachaId, out int d) ? d : 0;
            var got = new JsonArray();
            for (int i = 0; i < count; i++)
            {
                Monster monster = AddMonster(user, pool[(drawn + i) % pool.Count].GetValue<int>());
                got.Add(new JsonObject { ["monster_masters_id"] = monster.MonsterMastersId, ["box_id"] = monster.Id });
            }
            user.Draws[gachaId] = drawn + count;
            return Inventory(user, new JsonObject { ["get_monster_list"] = got });
        }

        IEnumerable<JsonObject> Scouts(User user)
        {
            return Sample("scouts").Where(s => !user.RemovedScouts.Contains(Int(s, "scout_id")));
        }

        JsonObject Scout(User user, int id)
        {
            JsonObject scout = Scouts(user).FirstOrDefault(s => Int(s, "scout_id") == id);
            if (scout == null) throw new Refused("このスカウトは終了しました");
            return scout;
        }

        /// <summary>The scouted monster for its price in gold; the reply's monster_list holds that monster alone.</summary>
        JsonObject BuyScout(Call call)
        {
            User user = call.Me;
            JsonObject scout = Scout(user, call.Int("scout_id"));
            CheckBox(user, 1);
            Spend(ref user.Gold, Int(scout, "price"), "ゴールド");
            user.RemovedScouts.Add(Int(scout, "scout_id"));
            Monster monster = AddMonster(user, Int(scout, "monster_id"), Int(scout, "exp"), Int(scout, "plus"), Int(scout, "skill_rank"));
            return new JsonObject { ["monster_list"] = MonsterList(new[] { monster }) };
        }
    }
}
