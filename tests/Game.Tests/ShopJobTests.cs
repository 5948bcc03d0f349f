/*
 * Exercises the store screens through taps against the local server. It covers the stone list
 * behind an age check, purchases that the store cancels or that both store and server accept,
 * stamina and box expansion, and the history and item views. Shop logs in and opens the store tab;
 * each test then checks the player model, the screen and the server's state file.
 */
using System.IO;
using System.Text.RegularExpressions;
using Player;
using Xunit;

namespace Game.Tests
{
    public class ShopJobTests : PlayerTest
    {
        /// <summary>The sample user, past the tutorial, logs in, closes the login bonus and opens the shop.</summary>
        void Shop()
        {
            Login();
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
            Assert.Contains("row1/purchaseItemPrefab(Clone)/priceText: Purchase item price: 120", Screen());
            // In this test the store cancels the purchase, so the stone count and the server's
            // purchases array stay untouched.
            Tap("row1/purchaseItemPrefab(Clone)/button");
            Assert.Contains("MessageText: Purchase cancel finished", Screen());
            Assert.Equal(stones, PlayerManager.Instance.PlayerModel.Jewel);
            Assert.Contains("\"purchases\": []", ServerState());
        }

        [Fact]
        public void APurchaseTheStoreAndServerPassCreditsTheStones()
        {
            Shop();
            int stones = PlayerManager.Instance.PlayerModel.Jewel;
            // A store test answer and the server's SetPaid share one order id, so the purchase
            // passes both. TestReset in finally clears the answer even if a tap throws, so later
            // tests don't inherit it.
            GoogleIAB.TestAnswer = new GooglePurchase { orderId = "TEST-ORDER-1", purchaseToken = "t", originalJson = "{}", signature = "s" };
            server.SetPaid("TEST-ORDER-1");
            try
            {
                Tap("toShopButton");
                Tap("ageCheckView/viewPrefab(Clone)/tier3");
                Tap("row1/purchaseItemPrefab(Clone)/button");
                Host.Wait(120);
            }
            finally { GoogleIAB.TestReset(); }
            string state = ServerState();
            // The server's count, with the login bonus's stone, is the one the client takes.
            Assert.Equal(int.Parse(Regex.Match(state, "\"stone\": (\\d+)").Groups[1].Value), PlayerManager.Instance.PlayerModel.Jewel);
            Assert.True(PlayerManager.Instance.PlayerModel.Jewel >= stones + 6);
            Assert.Contains("\"order_id\": \"TEST-ORDER-1\"", state);
            // Load failing on purchased.xml shows that the stored purchase record is gone once the
            // server has credited it.
            Assert.False(SerializeHelper.Load(out PurchaseInfo stored, "purchased.xml"));
        }

        [Fact]
        public void StaminaHealRefusedAtFullBoxExpandedWithATicketAndRefusedForTooFewStones()
        {
            Shop();
            Tap("toRecoveryStaminaButton");
            // Stamina is full after login, so the heal is refused by message and the view is
            // closed with its negative button.
            Tap("staminaRecoveryView/viewPrefab(Clone)/positiveButton");
            Assert.Contains("MessageText: Already stamina max", Screen());
            Tap("singleLayout/positiveButton");
            Tap("staminaRecoveryView/viewPrefab(Clone)/negativeButton");

            int limit = PlayerManager.Instance.PlayerModel.BoxLimit;
            Tap("toExpansionBoxButton");
            // The first expansion uses a ticket and adds 5 to BoxLimit, which the box size text
            // also shows; e.g. a limit of 50 becomes 55.
            Tap("expansionBoxView/viewPrefab(Clone)/positiveButton");
            Host.Wait(60);
            Assert.Contains("MessageText: Expand box success", Screen());
            Assert.Equal(limit + 5, PlayerManager.Instance.PlayerModel.BoxLimit);
            Assert.Contains("boxSizeText: Current box size text: " + (limit + 5), Screen());
            Tap("singleLayout/positiveButton");

            // The ticket used, the next expansion is paid in stones: too few are refused by the client.
            PlayerManager.Instance.PlayerModel.Jewel = 10;
            Tap("expansionBoxView/viewPrefab(Clone)/positiveButton");
            // The refusal's message is looked up through LocalizedTextManager rather than written
            // out, and BoxLimit must stay at limit + 5.
            Assert.Contains("MessageText: " + LocalizedTextManager.GetLocalizedText("TO_SHOP"), Screen());
            Assert.Equal(limit + 5, PlayerManager.Instance.PlayerModel.BoxLimit);
        }

        [Fact]
        public void PurchaseHistoryAndTheItemViewShow()
        {
            Shop();
            Tap("footer/home");
            Tap("otherButton");
            // The history shows zero purchased stones, since nothing was credited in this test.
            Tap("purchaseHistroyCell/button");
            Assert.Contains("purchasedStoneText: 0個", Screen());
            Tap("footer/home");
            Tap("itemButton");
            Assert.Contains("row2/itemCellPrefab(Clone)/titleText: Gacha Ticket", Screen());
        }
    }
}
