/*
 * Drives the monster tab's jobs on one user's data: box, leader, sale, training, evolution, limit
 * break, collection, coupling and teams. OpenMonsterTab saves that user's id and key, boots and
 * logs in, closes the first home's tutorial messages and opens the Creation tab. Each test then
 * taps cells by their row, with Icon completing the path. The same data starts each test, with
 * 5000 gold and ten monsters, so the gold and box counts asserted are changes from those.
 */
using System.IO;
using Player;
using Xunit;

namespace Game.Tests
{
    public class MonsterJobTests : PlayerTest
    {
        /// <summary>
        /// The tail of the path to a monster cell's button, put after its row.
        /// </summary>
        const string Icon = "monsterIconAndOptions/viewPrefab(Clone)/Button";

        /// <summary>Logged in as the sample user, on the monster tab's top screen.</summary>
        void OpenMonsterTab()
        {
            // Saved before boot so the title logs in as user 1.
            SerializeHelper.Save(new UserData { UID = 1, AuthKey = "sample-auth-key" }, "ud.bin");
            Host.Boot();
            Tap("titleController/button");
            // 120 frames let the login finish.
            Host.Wait(120);
            // The first home's two tutorial messages.
            Tap("singleLayout/positiveButton");
            Tap("singleLayout/positiveButton");
            Tap("footer/Creation");
            Host.Wait(30);
        }


        [Fact]
        public void BoxListsTheMonstersSortsByLevelAndShowsOnesDetails()
        {
            OpenMonsterTab();
            Tap("boxCell/button");
            Host.Wait(30);
            // Ten monsters are held, in a box of 50.
            Assert.Contains("boxCountText: Monster box 10/50", Screen());
            Assert.Contains("row3/monsterPrefab(Clone)/monsterIconAndOptions/viewPrefab(Clone)/levelText: Lv.2", Screen());

            Tap("sortButton");
            Host.Wait(30);
            Tap("levelButton");
            Host.Wait(60);
            // Sorted by level, the Lv.25 monster comes first.
            Assert.Contains("row0/monsterPrefab(Clone)/monsterIconAndOptions/viewPrefab(Clone)/levelText: ^4Lv.25", Screen());

            Tap("row0/monsterPrefab(Clone)/" + Icon);
            Host.Wait(30);
            string info = Screen();
            Assert.Contains("monsterInfo/monsterName: Leaf Imp", info);
            Assert.Contains("monsterInfo/skillNameText: Water Shot", info);
            // The chosen monster's name, skill and total exp show in its details.
            Assert.Contains("totalExp: 20000", info);
        }

        [Fact]
        public void InfoSetsTheLeaderOnTheServer()
        {
            OpenMonsterTab();
            Tap("boxCell/button");
            Host.Wait(30);
            Tap("row3/monsterPrefab(Clone)/" + Icon);
            Host.Wait(30);
            Tap("leaderButton");
            Host.Wait(30);
            Assert.Contains("Ace set syccess", Screen());
            // The leader choice reaches the server as monster 4.
            Assert.Contains("\"leader\": 4", ServerState());
        }

        [Fact]
        public void SaleRefusesAnEmptyChoiceThenSellsForThePriceShown()
        {
            OpenMonsterTab();
            Tap("sellCell/button");
            Host.Wait(30);
            // With nothing chosen, the sale is refused.
            Tap("sellButton");
            Assert.Contains("Sell no select monster", Screen());
            Tap("singleLayout/positiveButton");

            Tap("row4/monsterPrefab(Clone)/" + Icon);
            Tap("row5/monsterPrefab(Clone)/" + Icon);
            // The count of two monsters chosen, followed by 10.
            Assert.Contains("sellCountText: Sell select count: 2 10", Screen());
            Tap("sellButton");
            Host.Wait(30);
            Assert.Contains("sellCheckedSubView/viewPrefab(Clone)/sellPriceText: 10Gold suffix", Screen());
            Tap("sellCheckedSubView/viewPrefab(Clone)/positiveButton");
            Host.Wait(60);

            Assert.Contains("Monster sell success text", Screen());
            // The sale adds the 10 gold shown: 5000 + 10 = 5010, and master 900100's monster is
            // gone.
            Assert.Contains("\"gold\": 5010", ServerState());
            Assert.DoesNotContain("\"monster_masters_id\": 900100", ServerState());
        }

        [Fact]
        public void TrainingRefusesNoMaterialThenFeedsOneToTheBase()
        {
            OpenMonsterTab();
            Tap("trainingCell/button");
            Host.Wait(30);
            Tap("row3/monsterPrefab(Clone)/" + Icon);
            Host.Wait(30);
            // A base with no material is refused.
            Tap("TrainingButton");
            Assert.Contains("Training no select monster", Screen());
            Tap("singleLayout/positiveButton");

            Tap("row4/monsterPrefab(Clone)/" + Icon);
            Tap("TrainingButton");
            Host.Wait(30);
            string check = Screen();
            // The check screen shows the base at level 4 and a price of 20.
            Assert.Contains("monsterTrainingCheckView/viewPrefab(Clone)/baseMonsterStatus/viewPrefab(Clone)/inventoryMonster/monsterLevel: 4", check);
            Assert.Contains("monsterTrainingCheckView/viewPrefab(Clone)/priceText: 20Gold suffix", check);
            Tap("monsterTrainingCheckView/viewPrefab(Clone)/positiveButton");
            // 300 frames let the direction play to its result.
            Host.Wait(300);
            // The direction plays to its result: the exp gained counted, the base at its new level.
            string result = Screen();
            Assert.Contains("monsterTrainingDirectionView/viewPrefab(Clone)/totalExpText: 500", result);
            Assert.Contains("inventoryMonsterViewController/monsterLevel: 4", result);
            Assert.Contains("\"exp\": 800", ServerState());
            // 5000 less the 20 shown is 4980, and the base holds 800 exp.
            Assert.Contains("\"gold\": 4980", ServerState());
        }

        [Fact]
        public void EvolutionChecksTheFormAndRefusesABaseBelowItsMaxLevel()
        {
            OpenMonsterTab();
            Tap("evolutionCell/button");
            Host.Wait(30);
            Tap("row0/monsterPrefab(Clone)/" + Icon);
            Host.Wait(30);
            string check = Screen();
            Assert.Contains("evolutionMonsterStatus/viewPrefab(Clone)/invenotyMonsterController/monsterName: Flame Hound", check);
            // The next form and its price of 500 show before the check.
            Assert.Contains("evolutionCheckView/viewPrefab(Clone)/priceText: 500Gold suffix", check);
            Tap("evolutionCheckView/viewPrefab(Clone)/positiveButton");
            Assert.Contains("Evolution error level", Screen());
            // The refusal comes before any gold is taken.
            Assert.Contains("\"gold\": 5000", ServerState());
        }

        [Fact]
        public void LimitBreakShowsItsHelpFirstThenRefusesNoPartner()
        {
            OpenMonsterTab();
            Tap("limitBreakCell/button");
            Host.Wait(30);
            // The first visit opens a one-page help.
            Assert.Contains("tutorialDialogPrefab(Clone)/pageText: 1/1", Screen());
            Tap("tutorialDialogPrefab(Clone)/nextButton");
            Tap("footer/back");
            // Reopened, the list comes straight up, with no help.
            Tap("limitBreakCell/button");
            Host.Wait(30);
            Tap("row8/monsterPrefab(Clone)/" + Icon);
            Host.Wait(30);
            // Deciding with a base but no partner is refused, with the training message.
            Tap("decideButton");
            Host.Wait(5);
            Assert.Contains("Training no select monster", Screen());
        }

        /// <summary>A touch anywhere, as the result screens wait for.</summary>
        void Touch(int frames)
        {
            // Down and up at the same point make one touch.
            Host.Mouse("down", 0, 0);
            Host.Mouse("up", 0, 0);
            Host.Wait(frames);
        }

        [Fact]
        public void EvolutionOfAMaxLevelBaseUnveilsItsNextForm()
        {
            OpenMonsterTab();
            Tap("evolutionCell/button");
            Host.Wait(30);
            Tap("row7/monsterPrefab(Clone)/" + Icon);
            Host.Wait(30);
            Tap("evolutionCheckView/viewPrefab(Clone)/positiveButton");
            // 120 frames bring the direction to its unveiling.
            Host.Wait(120);
            Assert.Contains("monsterEvolutionDirectionView/viewPrefab(Clone)/unveiling/viewPrefab(Clone)/monsterName: Flame Hound", Screen());
            Touch(60);
            // One monster is gone: nine of 50 left.
            Assert.Contains("boxCountText: Monster box 9/50", Screen());
            string state = ServerState();
            // Monster 8 is now master 100101, the monster of master 900200 is gone, and 500 gold
            // is taken: 5000 − 500 = 4500.
            Assert.Matches("\"id\": 8,\\s*\"monster_masters_id\": 100101", state);
            Assert.DoesNotContain("\"monster_masters_id\": 900200", state);
            Assert.Contains("\"gold\": 4500", state);
        }

        [Fact]
        public void LimitBreakRaisesTheBaseToItsMaxBpThenNoneCanBreak()
        {
            OpenMonsterTab();
            Tap("limitBreakCell/button");
            Host.Wait(30);
            Tap("tutorialDialogPrefab(Clone)/nextButton");
            Tap("row8/monsterPrefab(Clone)/" + Icon);
            Host.Wait(30);
            // The monster in row6 is chosen as the partner.
            Tap("row6/monsterPrefab(Clone)/" + Icon);
            // A sort keeps the chosen partner's number on its cell.
            Tap("sortButton");
            Host.Wait(30);
            Tap("levelButton");
            Host.Wait(60);
            // After the sort, the partner still shows selection number 1.
            Assert.Contains("monsterIconAndOptions/viewPrefab(Clone)/selectText: 1", Screen());
            Tap("decideButton");
            Host.Wait(30);
            Assert.Contains("limitBreakCheckView/viewPrefab(Clone)/priceText: 1400Gold suffix", Screen());
            Tap("limitBreakCheckView/viewPrefab(Clone)/positiveButton");
            Host.Wait(120);
            Assert.Contains("monsterLimitBreakDirectionSubView/viewPrefab(Clone)/resultBpText: 5", Screen());
            Assert.Matches("\"id\": 9,[^}]*\"b_plus\": 5", ServerState());
            // 5000 less the 1400 shown leaves 3600.
            Assert.Contains("\"gold\": 3600", ServerState());
            Touch(60);
            Tap("footer/back");
            Host.Wait(30);
            // Back on the list no monster can break, and the message says so.
            Assert.Contains("Dont exists limit break", Screen());
        }

        [Fact]
        public void CollectionListsEveryMasterAtItsMaxLevel()
        {
            Login();
            Tap("otherButton");
            Host.Wait(30);
            Tap("collectionCell/button");
            // 60 frames let the collection fill.
            Host.Wait(60);
            string list = Screen();
            // Masters show at their max level, Lv.40 for this one.
            Assert.Contains("row3/monsterPrefab(Clone)/monsterIconAndOptions/viewPrefab(Clone)/levelText: ^4Lv.40", list);
            Assert.Contains("row20/monsterPrefab(Clone)/button", list);
            // The rows end at row20, twenty-one rows in all.
            Assert.DoesNotContain("row21/", list);
        }

        [Fact]
        public void CouplingRefusesTooLittleGoldAndATeamsMemberThenGivesTheChild()
        {
            OpenMonsterTab();
            Tap("couplingCell/button");
            Host.Wait(30);
            Tap("row1/monsterPrefab(Clone)/" + Icon);
            Host.Wait(30);
            Tap("row2/monsterPrefab(Clone)/" + Icon);
            Host.Wait(30);
            // The pair costs 8000 gold, more than the 5000 held, so it is refused.
            Assert.Contains("couplingCheckView/viewPrefab(Clone)/priceText: 8000Gold suffix", Screen());
            Tap("couplingCheckView/viewPrefab(Clone)/positiveButton");
            Host.Wait(30);
            Assert.Contains("MessageText: Coupling error gold", Screen());
            Tap("singleLayout/positiveButton");

            // The Lv.2 Flame Pup stands in the teams: the server refuses it, and cancel closes its message.
            Tap("row3/monsterPrefab(Clone)/" + Icon);
            Host.Wait(30);
            Tap("couplingCheckView/viewPrefab(Clone)/positiveButton");
            Host.Wait(30);
            Assert.Contains("MessageText: チームのモンスターは配合できません", Screen());
            // The server's refusal comes back in a two-button message, and the negative button
            // closes it.
            Tap("doubleLayout/negativeButton");

            Tap("row7/monsterPrefab(Clone)/" + Icon);
            Host.Wait(30);
            Tap("couplingCheckView/viewPrefab(Clone)/positiveButton");
            Host.Wait(120);
            // Three short touches step the direction on to the unveiling.
            for (int i = 0; i < 3; i++) Touch(5);
            Assert.Contains("unveiling/viewPrefab(Clone)/monsterName: Steam Drake", Screen());
            Touch(60);
            // Eight of 50 after the coupling.
            Assert.Contains("monsterCouplingFirstSelectView/viewPrefab(Clone)/monsterBoxView/viewPrefab(Clone)/boxCountText: Monster box 8/50", Screen());
            string state = ServerState();
            Assert.Contains("\"monster_masters_id\": 100300", state);
            // Both parents' masters, 100200 and 900000, are gone, the child's 100300 is held, and
            // 1000 gold is taken: 5000 − 1000 = 4000.
            foreach (int gone in new[] { 100200, 900000 }) Assert.DoesNotContain("\"monster_masters_id\": " + gone, state);
            Assert.Contains("\"gold\": 4000", state);
        }

        [Fact]
        public void TeamScreenPagesToTheNextTeamWhoseOrganizingSwapsAMember()
        {
            OpenMonsterTab();
            Tap("teamCell/button");
            Host.Wait(30);
            Assert.Contains("row0/layoutPrefab(Clone)/teamName: チーム1", Screen());
            // A flick to the left turns to the next team's page.
            Host.Mouse("down", 400, 640);
            foreach (int x in new[] { 350, 250, 150 })
            {
                Host.Wait(2);
                Host.Mouse("move", x, 640);
            }
            Host.Mouse("up", 150, 640);
            Host.Wait(60);
            // Opens team 2's organizer from its first member.
            Tap("row1/layoutPrefab(Clone)/layouter/layoutPrefab(Clone)/monsterIconAndTribe/viewPrefab(Clone)/Button");
            Host.Wait(30);
            // Team 2's own members, its Lv.25 Leaf Imp first (team 1 leads with a Lv.1 Flame Pup).
            string organizer = Screen();
            Assert.Contains("monsterTeamOrganizeView/viewPrefab(Clone)/teamName: チーム2", organizer);
            Assert.Contains("teamMembers0/monsterIconAndOptionSubView/viewPrefab(Clone)/levelText: ^4Lv.25", organizer);
            // Closes the message the organizer shows first.
            Tap("singleLayout/positiveButton");
            Tap("teamMembers0/monsterIconAndOptionSubView/viewPrefab(Clone)/Button");
            Tap("row5/monsterPrefab(Clone)/" + Icon);
            // Row5's monster takes team 2's first place.
            Assert.Contains("teamMembers0/monsterIconAndOptionSubView/viewPrefab(Clone)/levelText: ^5進化用", Screen());
            Tap("footer/back");
            Host.Wait(60);
            // Leaving saves both teams: team 1 unchanged as 1, 9, 3, 4, and team 2 now led by
            // monster 6.
            Assert.Matches("\"teams\": \\[\\s*\\[\\s*1,\\s*9,\\s*3,\\s*4\\s*\\],\\s*\\[\\s*6,\\s*3,\\s*4,\\s*1\\s*\\]", ServerState());
        }
    }
}
