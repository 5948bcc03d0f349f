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
        void Touch()
        {
            Host.Mouse("down", 0, 0);
            Host.Mouse("up", 0, 0);
            Host.Wait(5);
        }

        [Fact]
        public void ANewUserPlaysThePrologueIntoTheTutorialBattleAndARestartGoesOnWithTheEpilogue()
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

            // The battle cleared: the step saved, as GameController saves it.
            AbstractManager<TutorialManager>.GetInstance().SetPlayedFlag(TutorialManager.eTutorialFlag.Prologue | TutorialManager.eTutorialFlag.FirstGameClear);
            Host.Wait(10);
            Host.Boot();
            Tap("titleController/button");
            Host.Wait(200);
            Assert.Equal("Tutorial", Engine.SceneName);
            Assert.Contains("epiloguePrefab(Clone)/couplingSubView", Screen());
            for (int i = 0; i < 4; i++) Touch();
            Host.Wait(120);

            Assert.Equal("Title", Engine.SceneName);
            Assert.True(AbstractManager<TutorialManager>.GetInstance().IsAchieve(TutorialManager.eTutorialFlag.Epilogue));
            var users = JsonNode.Parse(File.ReadAllText(Path.Combine(DataFolder, "server.json")))["users"].AsArray();
            Assert.Equal(7, (int)users.First(u => (int)u["user_id"] == AbstractManager<PlayerManager>.GetInstance().UserData.UID)["tutorial_id"]);
        }
    }
}
