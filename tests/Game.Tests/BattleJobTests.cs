using Player;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class BattleJobTests : PlayerTest
    {
        /// <summary>The sample user taken over with its ID and code, logged in, at the home.</summary>
        void Login()
        {
            Host.Boot();
            Tap("titleController/transferButton");
            Tap("inputUserIdButton");
            Host.Type(GameDefines.GetFakeId(1).ToString());
            Tap("emitPrefab/viewPrefab(Clone)/inputButton");
            Host.Type("SAMPLE01");
            Tap("emitPrefab/viewPrefab(Clone)/positiveButton");
            Host.Wait(120);
            Tap("singleLayout/positiveButton");
            Tap("titleController/button");
            Host.Wait(120);
        }

        /// <summary>From the home: area, dungeon, no helper, sortie.</summary>
        void Sortie()
        {
            Tap("dungeonButton");
            Host.Wait(30);
            Tap("area1/button");
            Tap("dungeon1/button");
            Host.Wait(60);
            Tap("noHelperCellPrefab(Clone)/button");
            Tap("sortieButton");
            Host.Wait(200);
        }

        /// <summary>Holds the handle (a ball shot each cool down until the turn's balls are out), then lets the attack and the enemies' turn play.</summary>
        void Shoot()
        {
            Host.Mouse("down", 360, 240);
            Host.Wait(300);
            Host.Mouse("up", 360, 240);
            Host.Wait(1200);
        }

        [Fact]
        public void ShotsClearBothWavesAndTheResultIsSentAndShown()
        {
            Login();
            Sortie();
            Host.Tap("singleLayout/positiveButton");
            for (int i = 0; i < 4; i++) Shoot();
            Assert.Contains("message: Let's go!", Screen());
            Host.Mouse("down", 360, 640);
            Host.Mouse("up", 360, 640);
            Host.Wait(300);
            Shoot();
            Shoot();
            Host.Wait(600);

            Assert.True("Title" == Engine.SceneName, Screen());
            Assert.Contains("ResultViewController(Clone)/dungeonNameView/viewPrefab(Clone)/dungeonName: Meadow Path", Screen());
            Host.Wait(120);
            // The result sent: the rewards shown, the server's exp and progress.
            Assert.Contains("goldsAndPlayerExpView/viewPrefab(Clone)/getExpText: 60", Screen());
            string server = System.IO.File.ReadAllText(System.IO.Path.Combine(DataFolder, "server.json"));
            Assert.Contains("\"dungeon_progress\": 1", server);
        }

        [Fact]
        public void SortieChoosesAreaDungeonAndHelperThenEntersTheBattle()
        {
            Login();
            Tap("dungeonButton");
            Host.Wait(30);
            Assert.Contains("area1/Name: Green Meadow", Screen());
            Tap("area1/button");
            Assert.Contains("dungeon1: Meadow Path", Screen());
            Tap("dungeon1/button");
            Host.Wait(60);
            Assert.Contains("helperName: Yuki", Screen());

            Tap("noHelperCellPrefab(Clone)/button");
            Assert.Contains("sortieSubView/viewPrefab(Clone)/dungeonName: Meadow Path", Screen());
            Tap("sortieButton");
            Host.Wait(200);

            Assert.True("Game" == Engine.SceneName, Screen());
            Assert.Contains("Alignment0/Monster_200100", Screen());
            Assert.Contains("Alignment1/Monster_200200", Screen());
            PlayerModelMaster player = AbstractManager<PlayerManager>.GetInstance().PlayerModel;
            Assert.Equal(1, player.SelectedDungeonId);
            Assert.False(string.IsNullOrEmpty(player.DungeonKey));
            Assert.True(GameTemporaryMaster.Exists());
        }

        [Fact]
        public void ARestartOffersToResumeTheBattleAndTheMenuRetiresIt()
        {
            Login();
            Sortie();

            Host.Boot();
            Tap("titleController/button");
            Host.Wait(120);
            Assert.Contains("MessageText: Dungeon retry", Screen());
            Tap("doubleLayout/positiveButton");
            Host.Wait(200);
            Assert.Equal("Game", Engine.SceneName);
            Assert.Contains("Alignment0/Monster_200100", Screen());

            Tap("GameMenu/menuButton");
            Tap("giveUpButton");
            Assert.Contains("MessageText: Give up confirm", Screen());
            Tap("doubleLayout/positiveButton");
            Host.Wait(120);
            Assert.Equal("Title", Engine.SceneName);
            Assert.Contains("dungeonButton", Screen());
        }
    }
}
