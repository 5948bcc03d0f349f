/*
 * Drives the home screen and the Other menu through the booted game as a player would. Tap presses
 * an object by its path, Host.Wait and Host.Type advance frames and enter text, and Screen returns
 * the shown texts as "path: text" lines. ServerState returns the server's stored data. Each test
 * logs in first, and Other adds opening the Other menu. Results are checked on the screen and
 * where they land: in the server state, the player model or the saved file.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Player;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class HomeJobTests : PlayerTest
    {
        /// <summary>Logged in, the bonus dialog closed, the Other menu open.</summary>
        void Other()
        {
            Login();
            Tap("otherButton");
        }


        [Fact]
        public void HomeShowsTheBonusCalendarBannersNoticesCampaignsAndTabs()
        {
            // The bonus dialog is left open so its texts can be read.
            Login(closeBonus: false);
            string home = Screen();
            Assert.Contains("continuityLoginCount: Login count: 1", home);
            Assert.Contains("upperScheduler/layoutPrefab(Clone)/valueText: 1Stone suffix", home);
            Assert.Contains("MessageText: Login bonus item: Item bonus stone: 1", home);
            Tap("singleLayout/positiveButton");
            // 120 frames let the banners load; four are expected.
            Host.Wait(120);
            Assert.Equal(4, Regex.Matches(Screen(), "homeBannerPrefab\\(Clone\\)/button").Count);
            Tap("loginBonusSubView/viewPrefab(Clone)/nextButton");
            Assert.Contains("MessageText: Login continu bonus: 1 3", Screen());
            Tap("singleLayout/positiveButton");

            // After the bonus, the notices.
            Assert.Contains("titleText: Welcome", Screen());
            Assert.Contains("titleText: Maintenance done", Screen());
            Tap("footer/back");

            // The banners page every 3.5 s (210 frames) from the last touch; the third is the campaign tab's.
            Host.Wait(400);
            Tap("row2/homeBannerPrefab(Clone)/button");
            Assert.Contains("CampaignTabController(Clone)/campaignView/viewPrefab(Clone)/purchaseButtonText: ---", Screen());
            Tap("footer/Gacha");
            Tap("footer/home");
            Assert.Contains("topViewPrefab/viewPrefab(Clone)/otherButton", Screen());
        }

        [Fact]
        public void APlayInfoPollThatFailsIsSentAgainByItsErrorsRetry()
        {
            Login();
            // From here on, every request fails.
            server.Stop();
            // Back from the background, the home polls its play info again, 2 s on.
            AbstractManager<TitleManager>.GetInstance().gameObject.SendMessage("OnApplicationPause", false);
            // 150 frames pass the 2 s delay at the 60 frames a second the banner note bears out,
            // so the poll has been sent and has failed.
            Host.Wait(150);
            Assert.Contains("MessageText: Connection error", Screen());
            // Retry sends the poll again; with the server still stopped it fails again and the
            // same error comes back.
            Tap("doubleLayout/positiveButton");
            Host.Wait(60);
            Assert.Contains("MessageText: Connection error", Screen());
        }

        [Fact]
        public void PresentCodeRefusesAnEmptyAndAShortCodeAndReceivesAGoodOne()
        {
            Other();
            Tap("presentCell/button");
            // An empty code is refused before anything is sent.
            Tap("presentCodePrefab/viewPrefab(Clone)/sendButton");
            Assert.Contains("MessageText: Present not input", Screen());
            Tap("singleLayout/positiveButton");
            Tap("inputCodeButton");
            Host.Type("ABCD1234");
            // The field texts1 shows the second four characters of the code typed.
            Assert.Contains("presentCodePrefab/viewPrefab(Clone)/texts1: 1234", Screen());
            Tap("presentCodePrefab/viewPrefab(Clone)/sendButton");
            // Eight characters are too few; the next try uses sixteen.
            Assert.Contains("MessageText: Present not length", Screen());
            Tap("singleLayout/positiveButton");

            Tap("inputCodeButton");
            Host.Type("ABCD1234EFGH5678");
            Tap("presentCodePrefab/viewPrefab(Clone)/sendButton");
            Assert.Contains("MessageText: Present success", Screen());
            // The server's stored reply shows the code reached it.
            Assert.Contains("Thank you for entering the code.", ServerState());
        }

        [Fact]
        public void NameChangeRefusesEmptyAndBannedNamesAndSendsAGoodOne()
        {
            Other();
            Tap("changeNameCell/button");
            Tap("changeNamePrefab/viewPrefab(Clone)/sendButton");
            Assert.Contains("MessageText: Not input name", Screen());
            Tap("singleLayout/positiveButton");
            Tap("changeNamePrefab/viewPrefab(Clone)/inputButton");
            // A name the ban check refuses.
            Host.Type("mybanned");
            Tap("changeNamePrefab/viewPrefab(Clone)/sendButton");
            Assert.Contains("MessageText: Ng word", Screen());
            Tap("singleLayout/positiveButton");

            Tap("changeNamePrefab/viewPrefab(Clone)/inputButton");
            Host.Type("Renamed");
            Tap("changeNamePrefab/viewPrefab(Clone)/sendButton");
            // The new name is both on the server and in the player model.
            Assert.Contains("\"Renamed\"", ServerState());
            Assert.Equal("Renamed", PlayerManager.Instance.PlayerModel.Name);
        }

        [Fact]
        public void SettingsTurnSoundOffAndPushOnAndSaveThemOnLeaving()
        {
            Other();
            Tap("settingsCell/button");
            Tap("bgmButton/negative");
            Tap("seButton/negative");
            Tap("notificationButton/positive");
            // The switches take effect at once, before leaving.
            Assert.False(SoundManager.Instance.BGMEnabled);
            Assert.False(SoundManager.Instance.SEEnabled);
            // Leaving the settings writes the player model to its file.
            Tap("footer/back");

            Assert.True(SerializeHelper.Load(out PlayerModelMaster saved, PlayerModelMaster.FileName()));
            Assert.False(saved.BGMEnabled);
            Assert.False(saved.SEEnabled);
            Assert.True(saved.PushEnable);
            // Turning push on leaves a token in the saved model.
            Assert.False(string.IsNullOrEmpty(saved.PushToken));

            Tap("settingsCell/button");
            Tap("bgmButton/positive");
            Tap("notificationButton/negative");
            // These changes are read from the live objects, not from the file.
            Assert.True(SoundManager.Instance.BGMEnabled);
            Assert.False(PlayerManager.Instance.PlayerModel.PushEnable);
        }

        [Fact]
        public void HelpReviewAndBackToTheBootScreen()
        {
            Other();
            Tap("helpCell/button");
            // Application.openedURLs records the page the help cell opens.
            Assert.Contains("http://www.game.example/help/index.html", Application.openedURLs);
            Tap("reviewCell/button");
            Assert.Contains("MessageText: User review message", Screen());
            Tap("doubleLayout/positiveButton");
            // The positive answer closes the review dialog.
            Assert.DoesNotContain("User review message", Screen());

            Tap("toBootCell/button");
            // Confirming goes back to the Title scene.
            Tap("doubleLayout/positiveButton");
            Assert.Equal("Title", Engine.SceneName);
            Assert.Contains("titleController/button", Screen());
        }

        [Fact]
        public void TransferCodeFromTheOtherMenuTakesTheUserOverOnAFreshDataFolder()
        {
            Other();
            Tap("transferCell/button");
            Tap("transferPrefab/viewPrefab(Clone)/positiveButton");
            Tap("doubleLayout/positiveButton");
            // The code is read off the message after the user's fake id; group 1 holds the
            // capitals and digits that follow it.
            string code = Regex.Match(Screen(), "Transfer data: " + GameDefines.GetFakeId(1) + " ([A-Z0-9]+)").Groups[1].Value;
            Assert.NotEmpty(code);
            Tap("singleLayout/positiveButton");
            // Issuing the code ends the session on the Title scene.
            Assert.Equal("Title", Engine.SceneName);

            // Reset, with the saved files and prefs deleted, makes the next boot start with no
            // user.
            Engine.Reset();
            foreach (string file in Directory.GetFiles(Application.persistentDataPath)) File.Delete(file);
            PlayerPrefs.DeleteAll();
            Host.Boot();
            Tap("titleController/transferButton");
            Tap("inputUserIdButton");
            // The id typed is the one shown with the code.
            Host.Type(GameDefines.GetFakeId(1).ToString());
            Tap("emitPrefab/viewPrefab(Clone)/inputButton");
            Host.Type(code);
            Tap("emitPrefab/viewPrefab(Clone)/positiveButton");
            Host.Wait(120);

            // The taken-over user is saved under UID 1 with an auth key other than that string.
            Assert.True(SerializeHelper.Load(out UserData taken, "ud.bin"));
            Assert.Equal(1, taken.UID);
            Assert.NotEqual("sample-auth-key", taken.AuthKey);
        }
    }
}
