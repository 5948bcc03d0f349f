using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Player;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class TutorialJobTests : PlayerTest
    {
        void Touch(int x = 0, int y = 0, int frames = 5)
        {
            Host.Mouse("down", x, y);
            Host.Mouse("up", x, y);
            Host.Wait(frames);
        }

        /// <summary>Holds the handle (the guide lets one ball or the turn's rest go), then lets the attack and the enemies' turn play.</summary>
        void Shoot(int after = 1200)
        {
            Host.Mouse("down", 360, 240);
            Host.Wait(300);
            Host.Mouse("up", 360, 240);
            Host.Wait(after);
        }

        [Fact]
        public void ANewUserPlaysThePrologueAndTheTutorialBattleToItsClearThenTheEpilogue()
        {
            Host.Boot();
            Tap("titleController/button");
            Tap("agreementViewController/positiveButton");
            Tap("inputNameViewController/inputNameButton");
            Host.Type("Tester");
            Tap("inputNameViewController/enterButton");
            Host.Wait(60);
            Tap("titleController/button");
            Host.Wait(200);

            Assert.Equal("Game", Engine.SceneName);
            Assert.Equal("641723d748a5cc472b44434820af215c", AbstractFactory<DungeonFactory>.GetInstance().ActiveDungeon.DungeonKey);
            Assert.True(AbstractManager<TutorialManager>.GetInstance().IsGameTutorial());

            // The guide: the auto button stays off (its dialog), each line waits for a touch, the first two shots
            // let one ball go (left, then right room), the third the turn's rest; the attack, then the present box.
            Touch(360, 640, 150);
            Assert.Contains("MessageText: Tuto autobutton", Screen());
            Tap("singleLayout/positiveButton");
            for (int i = 0; i < 3; i++) Touch(frames: 150);
            Shoot();
            Assert.Contains("descriptionText: Tuto leftmask after", Screen());
            Touch(frames: 150);
            Shoot();
            Touch(frames: 150);
            Assert.Contains("descriptionText: Tuto rightmask after 02", Screen());
            Touch(frames: 150);
            Shoot();
            Assert.Contains("descriptionText: Tuto game msg 7 1", Screen());

            // Two more turns: the enemy's second attack (its think counter at 2) brings the skill lines; the guided card's
            // skill, then the helper joins; its ball, the fever chance and fever time; the enemy falls and the epilogue follows at once.
            for (int i = 0; i < 5; i++) { Touch(frames: 150); Shoot(); }
            Assert.Contains("descriptionText: Tuto pre skill", Screen());
            for (int i = 0; i < 3; i++) Touch(frames: 150);
            Host.Wait(100);
            Tap("cardsObject3/cardPrefab(Clone)");
            Host.Wait(30);
            Tap("skillDialogPrefab(Clone)/doubleLayout/positiveButton");
            Host.Wait(300);
            Assert.Contains("descriptionText: Tuto exec skill 01", Screen());
            for (int i = 0; i < 3; i++) Touch(frames: 150);
            Assert.Contains("cardsObject4/helperPrefab(Clone)", Screen());
            // The fever chance's keys are broken by the next shot's balls, shot before their 10 s are up: fever time.
            // (11 shots from a fresh start; the shots' random hits vary with what ran before.)
            bool fever = false;
            for (int i = 0; i < 20 && Engine.SceneName == "Game"; i++)
            {
                Touch(frames: 150);
                Touch(frames: 150);
                Shoot(300);
                fever |= Screen().Contains("descriptionText: Tuto fever success");
            }
            Assert.True(fever);
            Assert.Equal("Tutorial", Engine.SceneName);
            Assert.Contains("epiloguePrefab(Clone)/couplingSubView", Screen());
            for (int i = 0; i < 4; i++) Touch(frames: 150);
            Host.Wait(120);

            Assert.Equal("Title", Engine.SceneName);
            Assert.True(AbstractManager<TutorialManager>.GetInstance().IsAchieve(TutorialManager.eTutorialFlag.Epilogue));
            var users = JsonNode.Parse(ServerState())["users"].AsArray();
            Assert.Equal(7, (int)users.First(u => (int)u["user_id"] == AbstractManager<PlayerManager>.GetInstance().UserData.UID)["tutorial_id"]);
        }
    }
}
