// Stand-in for the game server's friend paths (friend/): friends, requests (approve, deny, send,
// take back), search by exp and by ID, release, invitations. The other players are the sample
// players of data/samples.json and the other users in the state; a request to a user in the state
// reaches that user's requests, one to a sample player just waits.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace StandIn
{
    sealed partial class Api
    {
        void FriendRoutes()
        {
            // One list, told apart by type as FriendCellController numbers it: 1 friend, 2 request sent, 3 request received.
            routes["friend/get_friend_list.php"] = call => new JsonObject
            {
                ["friend_list"] = new JsonArray(Profiles(call.Me.Friends, 1).Concat(Profiles(call.Me.SentRequests, 2)).Concat(Profiles(call.Me.Requests, 3)).Select(p => p.DeepClone()).ToArray()),
            };
            routes["friend/get_friend_request.php"] = call => new JsonObject { ["request_list"] = Profiles(call.Me.Requests, 0) };
            routes["friend/approve_friend.php"] = ApproveFriend;
            routes["friend/denial_friend_request.php"] = call =>
            {
                call.Me.Requests.Remove(call.Int("request_user_masters_id"));
                return new JsonObject { ["request_list"] = Profiles(call.Me.Requests, 0) };
            };
            routes["friend/find_friend_exp.php"] = call => new JsonObject
            {
                ["friend_list"] = Profiles(Sample("players").Select(p => Int(p, "user_masters_id")).Concat(state.Users.Select(u => u.UserId))
                    .Where(id => id != call.Me.UserId && !call.Me.Friends.Contains(id))
                    .Where(id => { int exp = PlayerExp(id); return call.Int("lower_exp") <= exp && exp <= call.Int("upper_exp"); }), 0),
            };
            routes["friend/get_user_info.php"] = call =>
            {
                JsonObject user = Profile(call.Int("target_user_masters_id"), 0, true);
                if (user == null) throw new Refused("ユーザーが見つかりません");
                return new JsonObject { ["user_data"] = user };
            };
            routes["friend/request_friend.php"] = RequestFriend;
            routes["friend/release_apply.php"] = call => { call.Me.SentRequests.Remove(call.Int("release_user_masters_id")); return null; };
            routes["friend/release_friend.php"] = call =>
            {
                int id = call.Int("release_user_masters_id");
                call.Me.Friends.Remove(id);
                state.Users.FirstOrDefault(u => u.UserId == id)?.Friends.Remove(call.Me.UserId);
                return null;
            };
            routes["friend/invate_friend.php"] = call => new JsonObject { ["mission_success_flag"] = 0, ["invite_url"] = url + "invite?user=" + call.Me.UserId };
            routes["friend/create_invite_data.php"] = call => null;
        }

        JsonObject ApproveFriend(Call call)
        {
            User user = call.Me;
            int id = call.Int("approve_user_masters_id");
            if (!user.Requests.Contains(id)) throw new Refused("フレンド申請がありません");
            if (user.Friends.Count >= user.FriendLimit) throw new Refused("フレンドの数が上限に達しています");
            user.Requests.Remove(id);
            user.Friends.Add(id);
            User other = state.Users.FirstOrDefault(u => u.UserId == id);
            if (other != null)
            {
                other.SentRequests.Remove(user.UserId);
                if (!other.Friends.Contains(user.UserId)) other.Friends.Add(user.UserId);
            }
            return Profile(id, 1);
        }

        JsonObject RequestFriend(Call call)
        {
            User user = call.Me;
            int id = call.Int("request_user_masters_id");
            if (id == user.UserId || Profile(id, 0) == null) throw new Refused("ユーザーが見つかりません");
            if (user.Friends.Contains(id)) throw new Refused("すでにフレンドです");
            if (!user.SentRequests.Contains(id)) user.SentRequests.Add(id);
            User other = state.Users.FirstOrDefault(u => u.UserId == id);
            if (other != null && !other.Requests.Contains(user.UserId)) other.Requests.Add(user.UserId);
            return null;
        }

        int PlayerExp(int id)
        {
            User user = state.Users.FirstOrDefault(u => u.UserId == id);
            if (user != null) return user.Exp;
            JsonObject player = Sample("players").FirstOrDefault(p => Int(p, "user_masters_id") == id);
            return player == null ? 0 : Int(player, "exp");
        }

        JsonArray Profiles(IEnumerable<int> ids, int type)
        {
            return new JsonArray(ids.Select(id => (JsonNode)Profile(id, type)).Where(p => p != null).ToArray());
        }

        /// <summary>
        /// A player as FriendMaster reads it (type as the list it goes in reads it: the friend list's 1 a friend, 2 a request sent, 3 one
        /// received; the helper list's 2 a friend, 0 another player), or null for
        /// an unknown id; guerrilla 1 marks a sample player whose event dungeon is open. get_user_info reads login_time as a
        /// date, the others as server time.
        /// </summary>
        JsonObject Profile(int id, int type, bool loginAsDate = false)
        {
            JsonObject player;
            User user = state.Users.FirstOrDefault(u => u.UserId == id);
            if (user != null)
            {
                Monster leader = user.Monsters.FirstOrDefault(m => m.Id == user.Leader) ?? user.Monsters.FirstOrDefault();
                player = new JsonObject
                {
                    ["user_masters_id"] = user.UserId,
                    ["name"] = user.Name,
                    ["exp"] = user.Exp,
                    ["group_id"] = user.GroupId,
                    ["login_minutes_ago"] = 0,
                    ["friend_point"] = 10,
                    ["mission_segment"] = user.MissionProgress,
                    ["leader"] = leader == null ? null : ToNode(leader),
                };
            }
            else
            {
                player = Sample("players").FirstOrDefault(p => Int(p, "user_masters_id") == id);
                if (player == null) return null;
            }
            long login = Now - 60L * Int(player, "login_minutes_ago");
            return new JsonObject
            {
                ["user_masters_id"] = id,
                ["user_monster_lists_id"] = player["leader"] == null ? 0 : Int(player["leader"], "id"),
                ["name"] = (string)player["name"],
                ["guerrilla"] = Int(player, "guerrilla"),
                ["type"] = type,
                ["rank"] = Int(RankRow(Int(player, "exp")), "rank"),
                ["login_time"] = loginAsDate ? (JsonNode)Date(TimeSpan.FromSeconds(login - Now)) : login,
                ["group_id"] = Int(player, "group_id"),
                ["friend_point"] = Int(player, "friend_point"),
                ["leader"] = player["leader"]?.DeepClone(),
                ["mission_segment"] = Int(player, "mission_segment"),
            };
        }
    }
}
