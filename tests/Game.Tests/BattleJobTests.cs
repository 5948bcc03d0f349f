using Player;
using Xunit;

namespace Game.Tests
{
    public class BattleJobTests : PlayerTest
    {
        /// <summary>The sample user logged in, at the home.</summary>
        void Login()
        {
            SerializeHelper.Save(new UserData { UID = 1, AuthKey = "sample-auth-key" }, "ud.bin");
            Host.Boot();
            Tap("titleController/button");
            Host.Wait(120);
        }

        [Fact]
        public void SortieListsTheAreaItsDungeonsAndTheHelpers()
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
            Assert.Contains("noHelperCellPrefab(Clone)/button", Screen());
        }
    }
}
