// Stand-in for the game server's title and account paths (login/, downloads/, asset/, other/):
// the validity check, name check, new user, login with its bonus, notices, tutorial position,
// master and asset downloads, transfer code issue and transfer, rename, avatar, banners and the
// playing info the home screen polls.
using System;
using System.Linq;
using System.Text.Json.Nodes;

namespace StandIn
{
    sealed partial class Api
    {
        const int NameMaxLength = 10;

        void TitleRoutes()
        {
            routes["other/get_server_time.php"] = call => new JsonObject { ["is_validity"] = samples["validity"].DeepClone() };
            routes["login/name_check.php"] = call => { CheckName(call.Str("user_name")); return null; };
            routes["login/create_user.php"] = CreateUser;
            routes["login/login.php"] = Login;
            routes["login/get_notice.php"] = call => new JsonObject { ["information_list"] = samples["notices"].DeepClone() };
            routes["login/set_tutorial_position.php"] = call => { call.Me.TutorialId |= call.Int("position"); return null; };
            routes["downloads/client_download_list.php"] = call => new JsonObject { ["download_url"] = url, ["message"] = "最新のバージョンをダウンロードしてください" };
            routes["downloads/get_data_base.php"] = call => new JsonObject
            {
                ["master_var"] = Int(samples, "master_version"),
                ["master_url"] = url + "downloads/master.json",
                ["daily_var"] = 1,
                ["daily_url"] = url + "downloads/daily.json",
            };
            // The bundle for any area is data/area.unity3d; the client takes its layouts as placeholders.
            routes["asset/area_asset_download.php"] = call => new JsonObject
            {
                ["asset_url"] = url + "asset/bundle/area_" + call.Int("dungeon_type") + "_" + call.Int("area_id") + ".unity3d",
                ["version"] = 1,
            };
            // No downloadable monster assets: the client uses the icon bundles it ships with.
            routes["asset/monster_asset_download.php"] = call => new JsonObject { ["asset_lists"] = new JsonArray() };
            routes["other/log_receive.php"] = call => null;
            routes["other/emit_transfar_code.php"] = EmitTransferCode;
            routes["other/transfar_userdata.php"] = TransferUserData;
            routes["other/user_rename.php"] = call => { CheckName(call.Str("name")); call.Me.Name = call.Str("name"); return null; };
            routes["other/user_reviewed_app.php"] = call => null;
            // The client posts the monster master id under primary_id and reads it back as avatar.
            routes["other/set_avatar.php"] = call => { call.Me.Avatar = call.Int("primary_id"); return null; };
            // The images are in data/banner, on this server's address.
            routes["other/get_campaign_banner.php"] = call => new JsonObject
            {
                ["banners"] = new JsonArray(Sample("banners").Select(b => { var c = (JsonObject)b.DeepClone(); c["url"] = url + (string)b["url"]; return (JsonNode)c; }).ToArray()),
            };
            routes["other/get_playing_info.php"] = call => new JsonObject
            {
                ["friend_request_count"] = call.Me.Requests.Count,
                ["mail_unread_count"] = Mails(call.Me).Count,
                ["mission_modified"] = Date(TimeSpan.Zero),
                ["latest_notice_id"] = Sample("notices").Max(n => Int(n, "id")),
            };
        }

        static void CheckName(string name)
        {
            if (string.IsNullOrEmpty(name)) throw new Refused("名前を入力してください");
            if (name.Length > NameMaxLength) throw new Refused("名前は" + NameMaxLength + "文字以内で入力してください");
        }

        JsonObject CreateUser(Call call)
        {
            CheckName(call.Str("user_name"));
            User user = NewUser(call.Str("user_name"));
            // Each of its five teams holds its first four monsters.
            user.Teams = Enumerable.Range(0, 5).Select(i => user.Monsters.Take(4).Select(m => m.Id).ToArray()).ToList();
            JsonObject body = Profile(user);
            body["user_id"] = user.UserId;
            body["auth_key"] = user.AuthKey;
            return body;
        }

        /// <summary>What create_user and login both answer: the amounts, stamina, limits, monsters and teams.</summary>
        JsonObject Profile(User user)
        {
            return Inventory(user, new JsonObject
            {
                ["exp"] = user.Exp,
                ["now_stamina"] = user.NowStamina,
                ["max_stamina"] = user.MaxStamina,
                ["recovery_time"] = StaminaSeconds,
                ["previous_recovery_time"] = user.PreviousRecoveryTime,
                ["box_limit"] = user.BoxLimit,
                ["gold"] = user.Gold,
                ["mission_point"] = user.MissionPoint,
                ["friend_limit"] = user.FriendLimit,
                ["stone_num"] = user.Stone,
            });
        }

        JsonObject Login(Call call)
        {
            User user = call.Me;
            Recover(user);
            // The day's bonus first: the amounts answered are those the server keeps after it.
            JsonObject bonus = LoginBonus(user);
            JsonObject body = Profile(user);
            body["user_name"] = user.Name;
            body["dungeon_progress"] = user.DungeonProgress;
            body["mission_progress"] = user.MissionProgress;
            body["group_id"] = user.GroupId;
            body["avatar"] = user.Avatar;
            body["tutorial_id"] = user.TutorialId;
            body["leader"] = user.Leader;
            body["friend_point"] = user.FriendPoint;
            body["created"] = user.Created;
            body["login_bonus"] = new JsonArray(bonus);
            body["tickets"] = new JsonObject { ["ticket_lists"] = TicketList(user), ["limit_ticket_lists"] = LimitTicketList(user) };
            body["store_campaign_ids"] = new JsonArray();
            return body;
        }

        /// <summary>
        /// The first login of a day (the machine's local time) counts one more login and gives that day's row of
        /// login_bonus_masters (the row whose date_num is the login count; none past its last row); a later
        /// login the same day gives bonus_flag 0.
        /// </summary>
        JsonObject LoginBonus(User user)
        {
            string today = Date(TimeSpan.Zero).Substring(0, 10);
            if (user.LastLoginDay == today)
                return new JsonObject { ["bonus_flag"] = 0, ["login_count"] = user.LoginCount, ["continuity_login_count"] = user.ContinuityLoginCount };

            user.ContinuityLoginCount = user.LastLoginDay == Date(TimeSpan.FromDays(-1)).Substring(0, 10) ? user.ContinuityLoginCount + 1 : 1;
            user.LoginCount++;
            user.LastLoginDay = today;
            JsonObject day = Table("login_bonus_masters").FirstOrDefault(r => Int(r, "date_num") == user.LoginCount) ?? new JsonObject();
            user.Stone += Int(day, "stone_num");
            user.Gold += Int(day, "gold");
            user.MissionPoint += Int(day, "mission_point");
            for (int i = 0; i < Int(day, "monster_num"); i++) AddMonster(user, Int(day, "monster_masters_id"));
            return new JsonObject
            {
                ["bonus_flag"] = 1,
                ["login_count"] = user.LoginCount,
                ["continuity_login_count"] = user.ContinuityLoginCount,
                ["stone_num"] = Int(day, "stone_num"),
                ["gold"] = Int(day, "gold"),
                ["mission_point"] = Int(day, "mission_point"),
                ["monster_masters_id"] = Int(day, "monster_masters_id"),
                ["monster_num"] = Int(day, "monster_num"),
                ["exp"] = 0,
                ["skill_rank"] = 1,
                ["plus"] = 0,
                ["daily_mission_masters_id"] = 0,
                ["people_num"] = user.Friends.Count,
                ["add_friend_point"] = 0,
            };
        }

        /// <summary>A new code each time; the user id and this code take the user over once.</summary>
        JsonObject EmitTransferCode(Call call)
        {
            const string letters = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
            var random = new Random();
            call.Me.TransferCode = new string(Enumerable.Range(0, 8).Select(i => letters[random.Next(letters.Length)]).ToArray());
            return new JsonObject { ["code"] = call.Me.TransferCode };
        }

        /// <summary>user_id is the user to take over (the client turns the shown ID back into it), user_key its code.</summary>
        JsonObject TransferUserData(Call call)
        {
            User user = state.Users.FirstOrDefault(u => u.UserId == call.Int("user_id") && u.TransferCode != null && u.TransferCode == call.Str("user_key"));
            if (user == null) throw new Refused("IDまたは引き継ぎコードが正しくありません");
            user.AuthKey = Guid.NewGuid().ToString("N");
            user.TransferCode = null;
            return new JsonObject { ["auth_key"] = user.AuthKey, ["user_id"] = user.UserId };
        }
    }
}
