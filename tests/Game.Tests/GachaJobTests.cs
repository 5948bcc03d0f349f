/*
 * Plays the gacha and scout screens against the local game server, tapping buttons by their scene
 * paths. After each step it checks the screen text, the player model or the server's state file.
 * Each test logs the sample user in first. A draw is confirmed in a dialog and shows an unveiling
 * view, which TapScreen closes. Stones, owned monsters and points are read before a draw, so the
 * asserts compare differences rather than fixed totals.
 */
using System.IO;
using Player;
using Xunit;

namespace Game.Tests
{
    public class GachaJobTests : PlayerTest
    {
        /// <summary>The unveiling's tap on the screen.</summary>
        static void TapScreen()
        {
            // A press and release at the screen origin, then 30 frames, so the unveiling can
            // finish before the next assert reads the model.
            Host.Mouse("down", 0, 0);
            Host.Mouse("up", 0, 0);
            Host.Wait(30);
        }

        [Fact]
        public void GachaDrawsWithStonesAndATicketAndRefusesTheMissingTicket()
        {
            Login();
            Tap("gachaButton");
            Assert.Contains("descriptionText: Rare monsters for stones.", Screen());
            int stones = PlayerManager.Instance.PlayerModel.Jewel, owned = PlayerManager.Instance.PlayerModel.Inventories.Count;

            Tap("row0/gachaCellPrefab(Clone)/singleButton");
            Tap("doubleLayout/positiveButton");
            Assert.Contains("unveiling/viewPrefab(Clone)/monsterName:", Screen());
            TapScreen();
            Assert.True(PlayerManager.Instance.PlayerModel.Jewel < stones);
            Assert.Equal(owned + 1, PlayerManager.Instance.PlayerModel.Inventories.Count);

            // The second row draws with a ticket; its one ticket is spent here, so the ticket
            // window then shows a count of zero.
            Tap("row1/gachaCellPrefab(Clone)/singleButton");
            Tap("doubleLayout/positiveButton");
            TapScreen();
            Assert.Contains("ticketWindow/hasCount: ×0", Screen());
            Assert.Equal(owned + 2, PlayerManager.Instance.PlayerModel.Inventories.Count);

            // With no ticket left, the same draw is refused by message and the owned count stays
            // at owned + 2.
            Tap("row1/gachaCellPrefab(Clone)/singleButton");
            Tap("doubleLayout/positiveButton");
            Assert.Contains("MessageText: Not enough rare gacha ticket", Screen());
            Assert.Equal(owned + 2, PlayerManager.Instance.PlayerModel.Inventories.Count);
        }

        [Fact]
        public void FriendGachaDrawsForFriendPoints()
        {
            Login();
            Tap("gachaButton");
            int points = PlayerManager.Instance.PlayerModel.FriendPoint;
            Tap("friendGachaButton");
            Tap("tripleLayout/positiveButton");
            Assert.Contains("unveiling/viewPrefab(Clone)/monsterName:", Screen());
            TapScreen();
            // One friend draw costs exactly 200 points, e.g. 1000 before leaves 800.
            Assert.Equal(points - 200, PlayerManager.Instance.PlayerModel.FriendPoint);

            // Another tab taken during an unveiling hides it; the gacha tab comes back with its gachas.
            Tap("friendGachaButton");
            Tap("tripleLayout/positiveButton");
            Tap("footer/home");
            Tap("footer/Gacha");
            Assert.Contains("friendGachaButton", Screen());
        }

        [Fact]
        public void MissionGachaTenDrawsSpendTheSamePointsOnTheServer()
        {
            Login();
            Tap("gachaButton");
            int points = PlayerManager.Instance.PlayerModel.MissionPoint;
            Tap("missionGachaButton");
            // The triple layout's neutral button starts the ten draws; the extra 30 frames let the
            // server answer before the view is read.
            Tap("tripleLayout/neutralButton");
            Host.Wait(30);
            Assert.Contains("unveiling/viewPrefab(Clone)/monsterName:", Screen());
            Assert.Equal(points - 30, PlayerManager.Instance.PlayerModel.MissionPoint);
            // The client model and the server's saved JSON must both show the same 30-point drop,
            // so a deduction made only on the client fails here.
            Assert.Contains("\"mission_point\": " + (points - 30) + ",", ServerState());
        }

        [Fact]
        public void ScoutBuysAMonsterAndCancelsAnother()
        {
            Login();
            Tap("scoutButton");
            Assert.Contains("monsterName: Aqua Fin", Screen());
            int owned = PlayerManager.Instance.PlayerModel.Inventories.Count;
            Tap("row0/displayCell(Clone)/button");
            Tap("buyScoutMonsterView/viewPrefab(Clone)/scoutSubView/viewPrefab(Clone)/singleLayout/positiveButton");
            Host.Wait(60);
            Assert.Contains("MessageText: Scout success", Screen());
            Assert.Equal(owned + 1, PlayerManager.Instance.PlayerModel.Inventories.Count);
            Tap("singleLayout/positiveButton");

            // Deleting the remaining scout cell asks for confirmation; the regex then looks for a
            // 2 inside the server's removed_scouts array.
            Tap("displayCell(Clone)/deleteButton");
            Tap("positiveButton");
            Host.Wait(60);
            Assert.DoesNotContain("monsterName: Goblin", Screen());
            Assert.Matches("\"removed_scouts\": \\[[^\\]]*2", ServerState());
            // The last one gone, the count follows and the OK tells that none is left.
            Assert.Contains("scoutMonsterCount: Scout count: 0 50", Screen());
            Tap("singleLayout/positiveButton");
            Assert.Contains("MessageText: Scout no monster", Screen());
        }
    }
}
