/*
 * Runs the title scene's flows against the local server. These are booting to the title, making a
 * new user, logging in with a saved user, taking over a user by id and code, and resending a
 * stored purchase. Success is checked in the saved ud.bin, the server's state file and the
 * managers' state. Refusals are checked through error texts and through files left as they were.
 */
using System.IO;
using Player;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class TitleJobTests : PlayerTest
    {
        [Fact]
        public void BootShowsTheTitle()
        {
            Host.Boot();
            Assert.Equal("Title", Engine.SceneName);
            Assert.Contains("titleController/button", Screen());
            Assert.Contains("titleController/transferButton", Screen());
        }

        [Fact]
        public void FirstPlayRefusesAnEmptyNameCutsALongOneThenMakesTheUser()
        {
            Host.Boot();
            Tap("titleController/button");
            Tap("agreementViewController/positiveButton");

            Tap("inputNameViewController/enterButton");
            Assert.Contains("Input name empty", Screen());
            Tap("singleLayout/positiveButton");

            Tap("inputNameViewController/inputNameButton");
            // Eleven letters are typed and the name text keeps ten, so the cut happens at input
            // time.
            Host.Type("ABCDEFGHIJK");
            Assert.Contains("text   TitleSceneController/inputNameViewController/nameText: ABCDEFGHIJ", Host.Show());
            Tap("inputNameViewController/enterButton");
            Host.Wait(60);

            Assert.True(SerializeHelper.Load(out UserData saved, "ud.bin"));
            // A UID other than -1 shows that the server gave the new user an id, which the screen
            // shows as GameDefines.GetFakeId of it.
            Assert.NotEqual(-1, saved.UID);
            Assert.Contains("ID:" + GameDefines.GetFakeId(saved.UID), Screen());
            Assert.Contains("\"ABCDEFGHIJ\"", ServerState());
        }

        [Fact]
        public void LoginDownloadsTheMastersAndShowsTheHome()
        {
            SerializeHelper.Save(new UserData { UID = 1, AuthKey = "sample-auth-key" }, "ud.bin");
            Host.Boot();
            Tap("titleController/button");
            Host.Wait(120);

            Assert.Contains("HomeViewController(Clone)/topViewPrefab/viewPrefab(Clone)/dungeonButton", Screen());
            // The master file may land in either the cache or the persistent folder, so either one
            // passes.
            Assert.True(File.Exists(Path.Combine(Application.temporaryCachePath, "m1.bin")) || File.Exists(Path.Combine(Application.persistentDataPath, "m1.bin")));
            Assert.NotNull(PlayerManager.GetMonsterMaster(100100));
        }
    
        [Fact]
        public void TransferTakesOverAUserWithItsIdAndCodeAndRefusesAWrongCode()
        {
            Host.Boot();
            Tap("titleController/transferButton");
            Tap("inputUserIdButton");
            Host.Type(GameDefines.GetFakeId(1).ToString());
            Tap("emitPrefab/viewPrefab(Clone)/inputButton");
            Host.Type("WRONG999");
            Tap("emitPrefab/viewPrefab(Clone)/positiveButton");
            Host.Wait(60);
            Assert.Contains("9010", Screen());
            // The wrong code leaves no saved UserData for user 1; because of the short-circuit &&,
            // a failed Load passes too.
            Assert.False(SerializeHelper.Load(out UserData none, "ud.bin") && none.UID == 1);
            Tap("doubleLayout/negativeButton");

            Tap("emitPrefab/viewPrefab(Clone)/inputButton");
            Host.Type("SAMPLE01");
            Tap("emitPrefab/viewPrefab(Clone)/positiveButton");
            Host.Wait(120);

            Assert.True(SerializeHelper.Load(out UserData taken, "ud.bin"));
            Assert.Equal(1, taken.UID);
            // Taking over keeps UID 1 but stores a new auth key, not the one user 1 had.
            Assert.NotEqual("sample-auth-key", taken.AuthKey);
        }

        [Fact]
        public void StoredPurchaseIsResentFromTheTitleAndKeptUntilTheServerCreditsIt()
        {
            SerializeHelper.Save(new UserData { UID = 1, AuthKey = "sample-auth-key" }, "ud.bin");
            SerializeHelper.Save(new PurchaseInfo { ProductID = "stone_030", OrderID = "GPA.0001" }, "purchased.xml");
            Host.Boot();
            Tap("titleController/button");
            // A purchased.xml found at login is offered for resending before anything else.
            Assert.Contains("Purchase file exists", Screen());
            Tap("singleLayout/positiveButton");
            Host.Wait(60);
            Assert.Contains("9010", Screen());
            // Cancelling the retry keeps purchased.xml, so the credit can be tried again later.
            Tap("doubleLayout/negativeButton");
            Assert.Contains("Add stone cancel", Screen());
            Assert.True(FileManager.Exists("purchased.xml"));

            // After SetPaid the same order passes on retry, the file is deleted and Jewel becomes
            // 50.
            server.SetPaid("GPA.0001");
            Tap("doubleLayout/negativeButton");
            Tap("singleLayout/positiveButton");
            Host.Wait(60);
            Assert.Contains("Add stone success", Screen());
            Assert.False(FileManager.Exists("purchased.xml"));
            Assert.Equal(50, AbstractManager<PlayerManager>.GetInstance().PlayerModel.Jewel);
        }
    }
}
