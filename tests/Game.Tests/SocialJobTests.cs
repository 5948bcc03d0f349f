/*
 * Plays the friend, invite, search, mission and mail screens against the local server and reads
 * the server's JSON state to check what each tap changed. Me finds user 1 in the state's users
 * array, and Ids turns one of its lists into ints, so asserts can compare friend, request and
 * received lists directly. Cell finds the screen line ending in a given friendName and returns the
 * path before it. Taps can then reach that friend's buttons wherever the list placed the cell.
 */
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Player;
using Xunit;

namespace Game.Tests
{
    public class SocialJobTests : PlayerTest
    {
        const string Friends = "FriendTabViewController(Clone)/";

        /// <summary>
        /// Parses the state file again on every call, so each read sees the server's latest write.
        /// </summary>
        JsonNode Me() { return JsonNode.Parse(ServerState())["users"].AsArray().First(u => (int)u["user_id"] == 1); }

        int[] Ids(string list) { return Me()[list].AsArray().Select(n => (int)n).ToArray(); }

        /// <summary>The shown cell (its path up to the cell) whose friendName is name.</summary>
        string Cell(string name)
        {
            string line = Screen().Split('\n').First(l => l.EndsWith("/friendName: " + name));
            // Show lines carry a 7-character prefix, as "text   " in TitleJobTests' assert, so the
            // Substring starts at 7 and drops the "/friendName: name" suffix; First throws when no
            // line matches.
            return line.Substring(7, line.Length - 7 - ("/friendName: " + name).Length);
        }

        [Fact]
        public void FriendsListedApprovedDeniedReleasedIntroducedAndAFriendsDungeonsOpened()
        {
            Login();
            Tap("friendButton");
            Assert.Contains(Cell("Aoi") + "/deleteButton", Screen());
            Assert.Contains(Cell("Sora") + "/approvalButton", Screen());

            Tap(Cell("Sora") + "/approvalButton");
            Tap(Cell("Kai") + "/rejectionButton");
            Tap(Cell("Aoi") + "/deleteButton");
            // After approving Sora, rejecting Kai and releasing Aoi, the friends list holds 102,
            // 103 and 104 in any order, and no request is left.
            Assert.Equal(new[] { 102, 103, 104 }, Ids("friends").OrderBy(i => i));
            Assert.Empty(Ids("requests"));
            Assert.DoesNotContain("friendName: Aoi", Screen());
            Assert.Contains(Cell("Sora") + "/deleteButton", Screen());

            // Mio's event dungeon is open: the game's order puts her first.
            Assert.EndsWith("row0/friendCellPrefab(Clone)", Cell("Mio"));
            Tap(Cell("Mio") + "/guerillaButton");
            Assert.Contains("dungeonCellSubViewList/layoutPrefab(Clone)/Name: Night Fort", Screen());
            // One event is open, so the list shows one cell, not the blank rest of its cells.
            Assert.Single(Screen().Split('\n'), l => l.EndsWith("dungeonCellSubViewList/layoutPrefab(Clone)/button"));
            Tap("dungeonCellSubViewList/layoutPrefab(Clone)/button@0");
            Assert.Contains("dungeonNameTexts0: ?????", Screen());
            Tap("friendDungeonView/viewPrefab(Clone)/backButton");
            Tap("friendDungeonView/viewPrefab(Clone)/backButton");

            Tap("friendView/viewPrefab(Clone)/introduceButton");
            Tap(Cell("Haru") + "/introduceButton");
            Assert.Contains("Friend request success", Screen());
            Assert.Equal(new[] { 107 }, Ids("sent_requests"));

            // The requested player's cell went back to the pool once: the friend list shows its three friends and the request sent.
            Tap("singleLayout/positiveButton");
            Tap("footer/back");
            // Takes the text after "/friendName: " (13 characters) from each line, then sorts it
            // so the assert does not depend on the list's order.
            string[] names = Screen().Split('\n').Where(l => l.Contains("/friendName: ")).Select(l => l.Substring(l.IndexOf("/friendName: ") + 13)).ToArray();
            Assert.Equal(new[] { "Haru", "Mio", "Ren", "Sora" }, names.OrderBy(n => n));
        }

        [Fact]
        public void AnInviteLinkOpenedBeforeLoginIsSentWithTheFirstPlayingInfo()
        {
            // The device hands the game the link's query (Android's intent, as URLSchemeReceiver reads it).
            Login(() => UnityEngine.Object.FindObjectOfType<URLSchemeReceiver>().ReceiveQuery("fi=" + GameDefines.GetFakeId(101) + "&ti=1418000000"));
            Host.Wait(120);
            Assert.True(PlayerManager.Instance.PlayerModel.IsInvited);
        }

        [Fact]
        public void SearchRefusesAnIdNotNineDigitsThenSendsARequest()
        {
            Login();
            Tap("friendButton");
            Tap("friendView/viewPrefab(Clone)/searchButton");
            Tap("friendIdArea");
            // Five digits are refused before any request is sent; the OK closes the message.
            Host.Type("12345");
            Assert.Contains("Friend request id not length", Screen());
            Tap("singleLayout/positiveButton");

            Tap("friendIdArea");
            Host.Type(GameDefines.GetFakeId(106).ToString());
            Tap("friendRequestView/viewPrefab(Clone)/searchButton");
            Assert.Contains("lastPlayCount: 15分前", Screen());
            Tap("friendRequestCheckPrefab/viewPrefab(Clone)/positiveButton");
            Assert.Contains("Friend request success", Screen());
            Assert.Equal(new[] { 106 }, Ids("sent_requests"));
        }

        [Fact]
        public void MissionsListedAndARewardReceived()
        {
            Login();
            Tap("missionButton");
            Tap("dailyButton/mainButton");
            Assert.Contains("missionTitleText: Clear a dungeon", Screen());
            // The stone count is read from the server state before the report, so the +1 is
            // measured against what the server held.
            int stones = (int)Me()["stone"];

            Tap("row0/missionCellPrefab(Clone)/button");
            Assert.Contains("Mission report success", Screen());
            Assert.DoesNotContain("Clear a dungeon", Screen());
            Assert.Equal(stones + 1, (int)Me()["stone"]);
            Assert.Contains(1, Ids("received_missions"));
        }

        [Fact]
        public void MailsListedAndAPresentReceived()
        {
            Login();
            Tap("mailButton");
            Assert.Contains("mailCount: Mail count: 4", Screen());
            int stones = (int)Me()["stone"];

            // The first mail holds 5 stones: the mail count falls from 4 to 3 and the server
            // records mail id 1 as received.
            Tap("row0/mailCellPrefab(Clone)/button");
            Assert.Contains("Item bonus stone: 5", Screen());
            Assert.Contains("mailCount: Mail count: 3", Screen());
            Assert.Equal(stones + 5, (int)Me()["stone"]);
            Assert.Equal(new[] { 1 }, Ids("received_mails"));
        }
    }
}
