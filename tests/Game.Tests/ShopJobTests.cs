using System.IO;
using Player;
using Xunit;

namespace Game.Tests
{
    public class ShopJobTests : PlayerTest
    {
        /// <summary>The sample user, past the tutorial, logs in, closes the login bonus and opens the shop.</summary>
        void Shop()
        {
            SerializeHelper.Save(new UserData { UID = 1, AuthKey = "sample-auth-key" }, "ud.bin");
            Host.Boot();
            PlayerManager.Instance.PlayerModel.TutorialFlag = (int)TutorialManager.eTutorialFlag.All;
            Tap("titleController/button");
            Host.Wait(120);
            Tap("singleLayout/positiveButton");
            Tap("footer/Store");
        }

        [Fact]
        public void StoneListAgeCheckAndAPurchaseTheStoreCancelsCreditsNothing()
        {
            Shop();
            int stones = PlayerManager.Instance.PlayerModel.Jewel;
            Tap("toShopButton");
            Tap("ageCheckView/viewPrefab(Clone)/tier3");
            Assert.Contains("row1/purchaseItemPrefab(Clone)/stoneText: 6 stones", Screen());
            Tap("row1/purchaseItemPrefab(Clone)/button");
            Assert.Contains("MessageText: Purchase cancel finished", Screen());
            Assert.Equal(stones, PlayerManager.Instance.PlayerModel.Jewel);
            Assert.Contains("\"purchases\": []", File.ReadAllText(Path.Combine(DataFolder, "server.json")));
        }

        [Fact]
        public void StaminaHealRefusedAtFullAndBoxExpandedWithATicket()
        {
            Shop();
            Tap("toRecoveryStaminaButton");
            Tap("staminaRecoveryView/viewPrefab(Clone)/positiveButton");
            Assert.Contains("MessageText: Already stamina max", Screen());
            Tap("singleLayout/positiveButton");
            Tap("staminaRecoveryView/viewPrefab(Clone)/negativeButton");

            int limit = PlayerManager.Instance.PlayerModel.BoxLimit;
            Tap("toExpansionBoxButton");
            Tap("expansionBoxView/viewPrefab(Clone)/positiveButton");
            Host.Wait(60);
            Assert.Contains("MessageText: Expand box success", Screen());
            Assert.Equal(limit + 5, PlayerManager.Instance.PlayerModel.BoxLimit);
        }

        [Fact]
        public void ItemViewListsTheTickets()
        {
            Shop();
            Tap("footer/home");
            Tap("itemButton");
            Assert.Contains("row2/itemCellPrefab(Clone)/titleText: Gacha Ticket", Screen());
        }
    }
}
