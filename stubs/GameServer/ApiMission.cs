// Stand-in for the game server's mission, mail and present code paths (mission/, mail/,
// other/check_serial.php, and the serial host's own address): the sample missions and mails of
// data/samples.json, each reward received once per user; a present code gives a mail with its
// stones, once per user; an unknown or used code is refused.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace StandIn
{
    sealed partial class Api
    {
        void MissionRoutes()
        {
            routes["mission/get_mission_list.php"] = call => new JsonObject
            {
                ["mission_lists"] = new JsonArray(Sample("missions").Select(m =>
                {
                    JsonObject mission = Copy(m);
                    if (call.Me.ReceivedMissions.Contains(Int(m, "user_mission_masters_id"))) mission["state_type"] = 2;
                    return (JsonNode)mission;
                }).ToArray()),
            };
            routes["mission/get_mission_reward.php"] = MissionReward;
            routes["mail/get_mail_list.php"] = call => new JsonObject { ["mails"] = new JsonArray(Mails(call.Me).Select(m => (JsonNode)Copy(m)).ToArray()) };
            routes["mail/get_mail_info.php"] = ReceiveMail;
            routes["other/check_serial.php"] = CheckSerial;
            // GetSerialPost posts to the serial host with no path.
            routes[string.Empty] = call => null;
        }

        /// <summary>Every mail not yet received, the sample ones first, with limit_datetime from their days_left.</summary>
        List<JsonObject> Mails(User user)
        {
            return Sample("mails").Select(m =>
            {
                JsonObject mail = Copy(m);
                mail["limit_datetime"] = Date(TimeSpan.FromDays(Int(m, "days_left")));
                return mail;
            }).Concat(user.Mails).Where(m => !user.ReceivedMails.Contains(Int(m, "id"))).ToList();
        }

        /// <summary>user_mission_managers_id names an achieved (state_type 1) mission; its rewards are given once.</summary>
        JsonObject MissionReward(Call call)
        {
            User user = call.Me;
            int id = call.Int("user_mission_managers_id");
            JsonObject mission = Sample("missions").FirstOrDefault(m => Int(m, "user_mission_masters_id") == id);
            if (mission == null || Int(mission, "state_type") != 1 || user.ReceivedMissions.Contains(id)) throw new Refused("このミッションの報酬は受け取れません");
            user.ReceivedMissions.Add(id);
            user.Stone += Int(mission, "stone_num");
            user.Gold += Int(mission, "gold");
            user.MissionPoint += Int(mission, "mission_point");
            for (int i = 0; i < Int(mission, "monster_num") && Int(mission, "monster_masters_id") > 0; i++) AddMonster(user, Int(mission, "monster_masters_id"));
            if (Int(mission, "ticket_masters_id") > 0)
                user.Tickets[Int(mission, "ticket_masters_id")] = (user.Tickets.TryGetValue(Int(mission, "ticket_masters_id"), out int n) ? n : 0) + Int(mission, "ticket_value");
            return Inventory(user, new JsonObject
            {
                ["user_stone_num"] = user.Stone,
                ["user_gold"] = user.Gold,
                ["user_mission_point"] = user.MissionPoint,
                ["get_stone_num"] = Int(mission, "stone_num"),
                ["get_gold"] = Int(mission, "gold"),
                ["get_mission_point"] = Int(mission, "mission_point"),
                ["get_monster_masters_id"] = Int(mission, "monster_masters_id"),
                ["get_exp"] = 0,
                ["get_skill_lv"] = 1,
                ["get_plus"] = 0,
                ["get_monster_num"] = Int(mission, "monster_num"),
                ["get_ticket_masters_id"] = Int(mission, "ticket_masters_id"),
                ["get_ticket_value"] = Int(mission, "ticket_value"),
                ["mission_segment_id"] = user.MissionProgress,
                ["is_update_mission_segment"] = 0,
            });
        }

        /// <summary>
        /// Receives a mail's present. get_type: 1 stones, 2 gold, 3 mission points, 4 a monster
        /// (monster_id, and the whole monster_list), 5 a ticket (count is the ticket id, ticket_value the number).
        /// </summary>
        JsonObject ReceiveMail(Call call)
        {
            User user = call.Me;
            JsonObject mail = Mails(user).FirstOrDefault(m => Int(m, "id") == call.Int("mail_id"));
            if (mail == null) throw new Refused("このプレゼントは受け取れません");
            var reply = new JsonObject();
            if (Int(mail, "monster_parameter") > 0)
            {
                CheckBox(user, 1);
                AddMonster(user, Int(mail, "monster_parameter"));
                reply["get_type"] = 4;
                reply["count"] = 1;
                reply["monster_id"] = Int(mail, "monster_parameter").ToString();
                Inventory(user, reply);
            }
            else if (Int(mail, "ticket_masters_id") > 0)
            {
                int ticket = Int(mail, "ticket_masters_id");
                user.Tickets[ticket] = (user.Tickets.TryGetValue(ticket, out int n) ? n : 0) + Int(mail, "ticket_value");
                reply["get_type"] = 5;
                reply["count"] = ticket;
                reply["ticket_value"] = Int(mail, "ticket_value");
            }
            else
            {
                int[] amounts = { Int(mail, "stone"), Int(mail, "gold"), Int(mail, "mission_point") };
                int type = Array.FindIndex(amounts, a => a > 0);
                user.Stone += amounts[0];
                user.Gold += amounts[1];
                user.MissionPoint += amounts[2];
                reply["get_type"] = type + 1;
                reply["count"] = type < 0 ? 0 : amounts[type];
            }
            user.ReceivedMails.Add(Int(mail, "id"));
            return reply;
        }

        /// <summary>A sample present code (16 characters) sends the user a mail with its stones, once.</summary>
        JsonObject CheckSerial(Call call)
        {
            User user = call.Me;
            string serial = call.Str("serial");
            JsonObject present = Sample("serials").FirstOrDefault(s => (string)s["serial"] == serial);
            if (present == null) throw new Refused("プレゼントコードが正しくありません");
            if (user.UsedSerials.Contains(serial)) throw new Refused("このプレゼントコードはすでに使われています");
            user.UsedSerials.Add(serial);
            user.Mails.Add(new JsonObject
            {
                ["id"] = 1000 + user.UsedSerials.Count,
                ["mail_message_id"] = 2,
                ["limit_datetime"] = Date(TimeSpan.FromDays(30)),
                ["stone"] = Int(present, "stone"),
                ["gold"] = 0,
                ["mission_point"] = 0,
                ["monster_parameter"] = 0,
                ["title"] = (string)present["title"],
                ["mail_message"] = (string)present["mail_message"],
                ["ticket_masters_id"] = 0,
                ["ticket_value"] = 0,
            });
            return null;
        }
    }
}
