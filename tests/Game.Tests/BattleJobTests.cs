using System.Linq;
using Player;
using UnityEngine;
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

        /// <summary>From the home: area, dungeon (its area has its number), no helper or the first friend (confirmed), sortie.</summary>
        void Sortie(int dungeon = 1, bool friend = false)
        {
            Tap("dungeonButton");
            Host.Wait(30);
            Tap("area" + dungeon + "/button");
            Tap("dungeon" + dungeon + "/button");
            Host.Wait(60);
            Tap(friend ? "row0/helperCellPrefab(Clone)/button" : "noHelperCellPrefab(Clone)/button");
            if (friend) Tap("decideButton");
            Tap("sortieButton");
            Host.Wait(200);
        }

        /// <summary>Holds the handle (a ball shot each cool down until the turn's balls are out), then lets the attack and the enemies' turn play.</summary>
        void Shoot(int after = 1200)
        {
            Host.Mouse("down", 360, 240);
            Host.Wait(300);
            Host.Mouse("up", 360, 240);
            Host.Wait(after);
        }

        /// <summary>The sample user's record in the server's state file.</summary>
        System.Text.Json.Nodes.JsonNode Me()
        {
            return System.Text.Json.Nodes.JsonNode.Parse(ServerState())["users"][0];
        }

        /// <summary>A touch on the screen away from the buttons (the stand-in's footer lies in its middle).</summary>
        void Touch(int wait)
        {
            Host.Mouse("down", 40, 1200);
            Host.Mouse("up", 40, 1200);
            Host.Wait(wait);
        }

        /// <summary>Dungeon 1 with friend Aoi (a Dragon: 10 fever points a hit) from the home to its result. The hits drop boxes
        /// that the next turn's balls break (shot soon, before a box's 10 s are up): the fever stock fills, the chance's balls
        /// break its keys, fever time runs out; the first card their mana charges hits the boss with its skill; shots until the
        /// boss falls.</summary>
        void ClearDungeon1()
        {
            Login();
            Tap("singleLayout/positiveButton");
            Sortie(friend: true);
            // A press on the live helper's card, outside the four whose skills a press calls, does nothing.
            int exceptions = 0;
            Application.LogCallback log = (text, stack, type) => { if (type == LogType.Exception) exceptions++; };
            Application.logMessageReceived += log;
            Tap("cardsObject4/helperPrefab(Clone)");
            Application.logMessageReceived -= log;
            Assert.Equal(0, exceptions);
            Assert.DoesNotContain("skillDialogPrefab", Screen());
            var team = Object.FindObjectOfType<PlayerTeamController>();
            var fever = Object.FindObjectOfType<FeverController>();
            // Shots (the boss's lines go past at their touches) until the stock fills and the chance comes (its five balls).
            for (int i = 0; i < 10 && !fever.IsFeverChanceTime(); i++) Shoot(300);
            Assert.Contains("turnCount: 5", Screen());
            // Its balls break the keys: fever time, which runs out with the boss standing.
            Shoot(300);
            Assert.True(fever.IsFeverTime());
            for (int i = 0; i < 20 && fever.IsFeverTime(); i++) Host.Wait(60);
            Assert.False(fever.IsFeverTime());
            Assert.Equal(1, AbstractManager<GameManager>.GetInstance().KPI.FeverCount);
            var boss = Object.FindObjectOfType<EnemyController>();
            Assert.True(boss.IsAlive());

            // Shots until a card's skill is charged; its skill at its next turn (its ten balls).
            int charged = -1;
            for (int i = 0; i < 20 && charged < 0; i++)
            {
                Shoot(300);
                charged = Enumerable.Range(0, 4).FirstOrDefault(c => team.IsSkillPointEnough(c), -1);
            }
            for (int i = 0; i < 20 && team.RemainingBallCount < 10; i++) Host.Wait(30);
            int hp = boss.Status.RuntimeStatus.HP;
            Tap("cardsObject" + charged + "/cardPrefab(Clone)");
            Host.Wait(30);
            Tap("skillDialogPrefab(Clone)/doubleLayout/positiveButton");
            Host.Wait(300);
            Assert.False(team.IsSkillPointEnough(charged));
            Assert.True(boss.Status.RuntimeStatus.HP < hp);

            // The boss's lines after it falls, and the result's first clear, each go on at the next shot's touch.
            for (int i = 0; i < 30 && !Screen().Contains("getExpText"); i++) Shoot(300);
        }

        /// <summary>The continue offer after the team has fallen, taken: the confirmation, the server's continue, the game's
        /// "resumed" message.</summary>
        void Continue()
        {
            Tap("doubleLayout/positiveButton");
            Assert.Contains("MessageText: Continue confilm", Screen());
            Tap("doubleLayout/positiveButton");
            Host.Wait(60);
            Assert.Contains("MessageText: ゲームを再開します", Screen());
            Tap("singleLayout/positiveButton");
        }

        [Fact]
        public void ShotsBoxesASkillAndAFeverClearBothWavesAndTheResultShowsTheRankUpLevelUpsDropsAndTheFriendThenGoesBackToTheQuests()
        {
            ClearDungeon1();
            Assert.True("Title" == Engine.SceneName, Screen());
            Assert.Contains("ResultViewController(Clone)/dungeonNameView/viewPrefab(Clone)/dungeonName: Meadow Path", Screen());
            Host.Wait(300);
            // The result sent: the rewards shown, the server's exp and progress.
            Assert.Contains("goldsAndPlayerExpView/viewPrefab(Clone)/getExpText: 100", Screen());
            Assert.Contains("\"dungeon_progress\": 1", ServerState());
            Assert.Contains("rankupObject/staminaText: Rankup msg: 22", Screen());
            // The screens go on at a touch anywhere (Input's press), here away from the footer's buttons.
            Touch(60);
            Assert.Contains("MessageText: Rankup tutorial 02 01", Screen());
            for (int i = 0; i < 4; i++) Tap("singleLayout/positiveButton");
            Host.Wait(300);
            Assert.Contains("levelupView/viewPrefab(Clone)/layouter/layoutPrefab(Clone)/levelupController/levelText: +1", Screen());
            Touch(600);
            // The helper: Aoi, a friend, has the friend button (the game reads type 2 as a friend), which goes on to the drops
            // (icons only); a touch after they are all out goes back to the quest tab.
            Assert.Contains("helperSubView/viewPrefab(Clone)/helperName: Aoi", Screen());
            Tap("helperView/viewPrefab(Clone)/friendButton");
            Host.Wait(600);
            Touch(300);
            Assert.Contains("TargetViewController(Clone)/area1/Name: Green Meadow", Screen());
            PlayerModelMaster player = AbstractManager<PlayerManager>.GetInstance().PlayerModel;
            Assert.Equal(2, player.Rank);
            Assert.Contains(player.NewMonsterPrimaryIds, id => player.Inventories[id].MonsterID == 900100);
        }

        [Fact]
        public void TheTeamFallsAndTheContinueIsTakenWithTheTicketAndStonesAndRefusedWithoutThenGivenUp()
        {
            Login();
            Sortie(2);
            Host.Tap("singleLayout/positiveButton");
            Shoot();
            Assert.Contains("MessageText: Continue ticket message: 1 1", Screen());
            Continue();
            Shoot();
            // The sample's 20 stones and the day's login bonus, as the login answers them.
            Assert.Contains("MessageText: Continue message: 1 21", Screen());
            int stones = (int)Me()["stone"];
            Continue();
            // The server spent one stone for it, and the ticket (type 4) before.
            Assert.Equal(stones - 1, (int)Me()["stone"]);
            Assert.Equal(0, (int)Me()["tickets"]["4"]);

            // No stones left (the client's count, which the offer checks): the shop is offered instead.
            AbstractManager<PlayerManager>.GetInstance().PlayerModel.Jewel = 0;
            Shoot();
            Tap("doubleLayout/positiveButton");
            Assert.Contains("MessageText: Continue confilm purchase list", Screen());
            Tap("doubleLayout/negativeButton");
            Tap("doubleLayout/negativeButton");
            Assert.Contains("MessageText: Give up confirm", Screen());
            Tap("doubleLayout/positiveButton");
            Assert.Contains("TitleText: Player defeat", Screen());
            Tap("singleLayout/positiveButton");
            Host.Wait(120);
            Assert.Equal("Title", Engine.SceneName);
            Assert.False(GameTemporaryMaster.Exists());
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
