/*
 * Checks battle rules against the game's own classes: the damage formula, hits on one enemy
 * through its team, status conditions, think scripts, the fever stock, and the pocket, trail and
 * laser gimmicks. Goblin parses a one-monster master set, builds an enemy as a wave would and
 * returns it active. Hit pushes one attack through that enemy's team and returns the HP the enemy
 * lost. The fever, pocket, trail and laser tests each build only their own object. EngineTest
 * resets the engine for each test, so masters and roots made in one test don't reach the next.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class BattleRuleTests : EngineTest
    {
        [Fact]
        public void DamageIsCutByDefencePerThousandUnlessPenetratingOrHealing()
        {
            // Defence cuts a thousandth per point: 99 less 99 × 200 / 1000 = 19.8 leaves 79.2, and
            // the expected 79 shows the fraction is dropped.
            Assert.Equal(79, Utility.CalculateDamage(99, 200, 1f, false));
            // The factor scales the defence: 200 × 0.5 = 100 per thousand, so 1000 loses 100.
            Assert.Equal(900, Utility.CalculateDamage(1000, 200, 0.5f, false));
            // With the last flag set, defence is ignored and the full 1000 goes through.
            Assert.Equal(1000, Utility.CalculateDamage(1000, 200, 1f, true));
            // A negative amount, a heal, passes untouched by defence.
            Assert.Equal(-300, Utility.CalculateDamage(-300, 200, 1f, false));
        }

        [Fact]
        public void AnEnemysThinkScriptFromTheMastersPicksItsSkillByItsRule()
        {
            // The roots are made before the parse and before SetThinkScripts reads the monster
            // master.
            Placeholders.CreateRoot<SoundManager>();
            Placeholders.CreateRoot<SkillFactory>();
            Placeholders.CreateRoot<MessageManager>();
            Placeholders.CreateRoot<PlayerManager>();
            Placeholders.CreateRoot<MonsterFactory>();
            MasterParser.GetInstance().ParseTask(@"{ ""monster_masters"": [ { ""id"": 200100, ""name"": ""Goblin"", ""enemy_cost"": 2,
                ""think_scripts"": [ { ""id"": 14, ""skill_id"": 4, ""arg"": 0 } ] } ] }", (t, r) => { });

            // Fills the array from monster 200100's think scripts; the one parsed script lands in
            // slot 0.
            MonsterFactory.GetInstance().SetThinkScripts(200100, out EnemyThink[] thinks);

            Assert.IsType<EnemyThinkRandom>(thinks[0]);
            Assert.Equal(4, thinks[0].SkillID);
            // Script 14 acts by a chance in percent, and arg 0 gives it none, so it doesn't act
            // even with null arguments.
            Assert.False(thinks[0].IsAction(null, null, null));
            // Slots past the parsed scripts stay null.
            Assert.Null(thinks[1]);
        }

        /// <summary>The masters (a Goblin of the Animal tribe, its think scripts, the enemy skills 3 and 4) and an enemy
        /// team with one Goblin of the given HP and defence, built as the battle builds its waves.</summary>
        static EnemyController Goblin(int hp, int defence, string thinks)
        {
            // Every root the enemy's setup and the battle's managers reach is made before anything
            // else in the helper.
            foreach (System.Type t in new[] { typeof(SoundManager), typeof(SkillFactory), typeof(MessageManager), typeof(PlayerManager), typeof(MonsterFactory), typeof(EffectFactory), typeof(TutorialManager), typeof(GameManager) })
                Placeholders.CreateRoot(t);
            EffectFactory.GetInstance().Setup();
            MasterParser.GetInstance().ParseTask(@"{ ""monster_masters"": [ { ""id"": 200100, ""name"": ""Goblin"", ""tribe"": 3, ""size"": 1, ""enemy_cost"": 2,
                ""think_scripts"": [ " + thinks + @" ] } ],
                ""enemy_skill_masters"": [ { ""id"": 3, ""name"": ""Claw"", ""params"": [] }, { ""id"": 4, ""name"": ""Roar"", ""params"": [] } ] }", (t, r) => { });
            // Runs after the parse, so the factory works from the Claw and Roar masters just
            // parsed; think scripts name them by ids 3 and 4.
            SkillFactory.GetInstance().MasterUpdate();
            var model = new EnemyModel();
            // Only hp and defence vary between tests; attack 100 and level 1 are fixed, and
            // monster_id ties the model to the Goblin master.
            model.ConvertToModel(new Dictionary<string, object> { ["monster_id"] = 200100, ["hp"] = hp, ["defence"] = defence, ["attack"] = 100, ["level"] = 1 });
            var enemy = Placeholders.CreateRoot<EnemyController>();
            enemy.SetEnemyTurnController(Placeholders.CreateRoot<EnemyOptionController>());
            enemy.SetMonsterGraphic(new UnityEngine.GameObject());
            // Slot 0 on the enemy side; Hit damages index 0, so the slot must match.
            enemy.Initialize(model, Placeholders.CreateRoot<LerpedGauge>(), 0, MonsterController.eSide.Enemy);
            // The enemy layout's six places, as the start gives them.
            Placeholders.GivenLength[(typeof(EnemyLayoutController), nameof(EnemyLayoutController.Alignment))] = 6;
            var team = Placeholders.CreateRoot<EnemyTeamController>();
            // Hit reaches the team through GetComponentInParent, so the enemy must end up under it
            // after this call.
            team.SetMonsterController(enemy, 0);
            // One frame runs the new objects' Start, which the next step then undoes.
            Engine.Frame();
            // Its Start hides it until its wave's entrance shows it.
            enemy.gameObject.SetActive(true);
            return enemy;
        }

        static int Hit(EnemyController enemy, int attack, eAttributeType attribute = eAttributeType.None, int attributePart = 0)
        {
            // HP is read before and after, so the result is the HP lost; it equals the damage only
            // while the enemy has that much HP left.
            int before = enemy.Status.RuntimeStatus.HP;
            var team = enemy.GetComponentInParent<EnemyTeamController>();
            // Sets up one single-target attack with its attribute part, then Damage applies it to
            // the monster at index 0.
            team.PreDamage(attack, attributePart, attribute, 0, eAttackRange.Single, false);
            team.Damage(0, eAttackRange.Single);
            return before - enemy.Status.RuntimeStatus.HP;
        }

        [Fact]
        public void AHitIsCutByDefenceAndShieldsAndWeighedByTheTribesAttributeButDoesAtLeastOne()
        {
            // 5000 HP covers all four hits: 800 + 1 + 1040 + 400 = 2241, so each loss is the full
            // damage.
            EnemyController goblin = Goblin(5000, 200, "");

            // 1000 less 200 per thousand leaves 800.
            Assert.Equal(800, Hit(goblin, 1000));
            // Zero attack still costs 1 HP.
            Assert.Equal(1, Hit(goblin, 0));
            // Fire is the Animal tribe's weakness: its part counts thrice (1000 + 300, less a fifth).
            Assert.Equal(1040, Hit(goblin, 1000, eAttributeType.Fire, 100));
            // The shield halves what is left after defence: 800 × 0.5 = 400.
            goblin.ApplyCondition(goblin, new MonsterStatusShield { Factor = 0.5f });
            Assert.Equal(400, Hit(goblin, 1000));
        }

        [Fact]
        public void AttackUpStacksAStunIsOneAndHoldsTheEnemysCountdownBothEndAtTheirTimingAndAProtectionKeepsOffTheBadOnes()
        {
            EnemyController goblin = Goblin(5000, 0, "");
            // The turns left before the goblin acts, taken before any condition.
            int rest = goblin.RemainningTurn();

            goblin.ApplyCondition(goblin, new MonsterStatusPowerup { Factor = 1.5f });
            goblin.ApplyCondition(goblin, new MonsterStatusPowerup { Factor = 1.5f });
            // The second stun folds into the first: the count below is two powerups and one stun.
            goblin.ApplyCondition(goblin, new MonsterStatusStun());
            goblin.ApplyCondition(goblin, new MonsterStatusStun());
            // The two powerups multiply: 1.5 × 1.5 = 2.25.
            Assert.Equal(2.25f, goblin.StatusFactor.AttackFactor, 3);
            Assert.Equal(3, goblin.Status.StatusConditions.Count);
            // While stunned, a turn passes without counting the goblin down.
            goblin.UpdateTurn();
            Assert.Equal(rest, goblin.RemainningTurn());

            // Applied by no skill, they end at the instant timing, not at a turn's.
            goblin.UpdateConditions(RequireEndSkillComponent.eEndTiming.Turn);
            Assert.True(goblin.IsStun);
            // Instant timing ends all three conditions, so the factor is back to 1 and the next
            // turn counts down by one.
            goblin.UpdateConditions(RequireEndSkillComponent.eEndTiming.Instant);
            Assert.False(goblin.IsStun);
            Assert.Equal(1f, goblin.StatusFactor.AttackFactor, 3);
            goblin.UpdateTurn();
            Assert.Equal(rest - 1, goblin.RemainningTurn());

            // Both later conditions carry the Powerup tag, yet the test expects only the 0.5 one,
            // which lowers attack, to be kept off; the 2 is taken and the factor is 2.
            goblin.ApplyCondition(goblin, new MonsterStatusProtectStatusAilment { ProtectIDList = { eStatusTag.Powerup } });
            goblin.ApplyCondition(goblin, new MonsterStatusPowerup { Factor = 0.5f });
            goblin.ApplyCondition(goblin, new MonsterStatusPowerup { Factor = 2f });
            Assert.Equal(2f, goblin.StatusFactor.AttackFactor, 3);
        }

        [Fact]
        public void ACriticalPowerupAppliedAgainTakesTheNewFactorInPlaceOfTheOld()
        {
            EnemyController goblin = Goblin(5000, 0, "");

            goblin.ApplyCondition(goblin, new MonsterStatusPowerupByCritical { Factor = 2f });
            // The second replaces the first: 3, not 2 × 3 = 6.
            goblin.ApplyCondition(goblin, new MonsterStatusPowerupByCritical { Factor = 3f });
            Assert.Equal(3f, goblin.StatusFactor.AttackFactorByCritical, 3);
            // Like the others, a condition from no skill ends at the instant timing and the factor
            // returns to 1.
            goblin.UpdateConditions(RequireEndSkillComponent.eEndTiming.Instant);
            Assert.Equal(1f, goblin.StatusFactor.AttackFactorByCritical, 3);
        }

        [Fact]
        public void AnEnemyTakesTheActionOfItsFirstThinkThatHolds()
        {
            // Think 2: HP below the percent; think 14: a chance in percent.
            EnemyController goblin = Goblin(1000, 0, @"{ ""id"": 2, ""skill_id"": 4, ""arg"": 50 }, { ""id"": 14, ""skill_id"": 3, ""arg"": 100 }");

            // At full HP think 2 fails, and think 14 at 100 percent holds, so Claw, skill 3, is
            // chosen.
            goblin.Think(null, null);
            Assert.Equal("Claw", goblin.ExecSkill.Name);
            // The test expects IsAction to stay false right after Think.
            Assert.False(goblin.IsAction());
            // With defence 0 the hit takes 600, leaving 400 of 1000, 40 percent, under think 2's
            // 50, so think 2 now holds first and picks Roar.
            Hit(goblin, 600);
            goblin.Think(null, null);
            Assert.Equal("Roar", goblin.ExecSkill.Name);
        }

        [Fact]
        public void TheFeverStockStandsByAtItsThresholdWithinZeroAndTheThreshold()
        {
            // The fever controller stands alone; no masters are needed.
            var fever = Placeholders.CreateRoot<FeverController>();

            // 20 is short of the default threshold, which the next charge shows lies above 20 and
            // at most 40.
            fever.ChargeFeverPoint(20);
            Assert.False(fever.IsChallengeFever());
            fever.ChargeFeverPoint(20);
            // 40 points are held at the threshold, not above it.
            Assert.Equal(FeverController.DefaultFeverThreshold, fever.FeverStockCount());
            Assert.True(fever.IsChallengeFever());
            // Raising the threshold by 10 puts it above the stock, so standby ends.
            fever.AddFeverThreshold(10);
            Assert.False(fever.IsFeverStandby);
            // The stock stops at 0 rather than going negative.
            fever.ChargeFeverPoint(-50);
            Assert.Equal(0, fever.FeverStockCount());
        }

        [Fact]
        public void APocketLightsAMarkerForEachBallInAndStartsAgainFromTheFirstAfterItsRefresh()
        {
            // Three markers, one own ball, a 1 s refresh and a 0.5 s cool-down, set before the
            // pocket is made so its fields hold them.
            Placeholders.GivenLength[(typeof(GimmickBallModel), nameof(GimmickBallModel.LifeObject))] = 3;
            Placeholders.GivenLength[(typeof(GimmickBallModel), nameof(GimmickBallModel.BallObjects))] = 1;
            Placeholders.Given[(typeof(GimmickBallModel), nameof(GimmickBallModel.RefreshTimer))] = () => 1f;
            Placeholders.Given[(typeof(GimmickBallModel), nameof(GimmickBallModel.CoolTime))] = () => 0.5f;
            var pocket = Placeholders.CreateRoot<GimmickBallModel>();
            Engine.Frame();
            int exceptions = 0;
            // The trigger is reached through SendMessage, so an exception in it would come through
            // the log rather than reach the test; the callback counts them.
            Application.LogCallback log = (text, stack, type) => { if (type == LogType.Exception) exceptions++; };
            Application.logMessageReceived += log;

            // A shot ball, not one of the pocket's own, then one of its own.
            pocket.gameObject.SendMessage("OnTriggerEnter2D", new GameObject("ball").AddComponent<CircleCollider2D>());
            // With two balls in, markers 0 and 1 are lit: the shot ball counts as well.
            pocket.gameObject.SendMessage("OnTriggerEnter2D", pocket.BallObjects[0].GetComponent<CircleCollider2D>());
            Assert.True(pocket.LifeObject[1].activeSelf);
            // The refresh clears the markers, and the cool-down ends.
            for (int i = 0; i < 100; i++) Engine.Frame();
            Assert.False(pocket.LifeObject[1].activeSelf);
            // After the refresh the next ball lights marker 0 again, and marker 2 stays off.
            pocket.gameObject.SendMessage("OnTriggerEnter2D", pocket.BallObjects[0].GetComponent<CircleCollider2D>());
            Application.logMessageReceived -= log;

            Assert.Equal(0, exceptions);
            Assert.True(pocket.LifeObject[0].activeSelf);
            Assert.False(pocket.LifeObject[2].activeSelf);
        }

        [Fact]
        public void ABoxTrailWithNoWaitAtItsFirstPointMovesItsBoxAtOnce()
        {
            Placeholders.GivenLength[(typeof(TrailBoxModel), "points")] = 2;
            Placeholders.Given[(typeof(TrailPoint), "delayTime")] = () => 0f;
            var trail = Placeholders.CreateRoot<TrailBoxModel>();
            // Point 1 sits at x = 4, so the box has that far to travel.
            trail.Points[1].transform.position = new Vector3(4f, 0f, 0f);
            var team = Placeholders.CreateRoot<PlayerTeamController>();
            // The trail's team gets an empty drop list.
            team.GetEnableDropItemList = () => new List<DropItemController>();
            // The test expects the box to start moving once the trail has its team.
            trail.GetComponent<TrailBoxController>().SetTeam(team, null);

            for (int i = 0; i < 30; i++) Engine.Frame();

            // After 30 frames the box is under way but not there: between 1 and 3 on its way to 4.
            Assert.InRange(trail.MoveObject.transform.position.x, 1f, 3f);
        }

        [Fact]
        public void ALaserWithNoDelayBetweenShotsFiresAtItsShortestDelay()
        {
            // With DelayTime 0 the laser falls back to its shortest delay.
            Placeholders.Given[(typeof(LaserModel), nameof(LaserModel.DelayTime))] = () => 0f;
            var laser = Placeholders.CreateRoot<LaserModel>();

            for (int i = 0; i < 80; i++) Engine.Frame();

            // A clone of LaserObject under the laser shows a shot was fired within the 80 frames.
            Assert.Contains(laser.GetComponentsInChildren<Transform>(), bar => bar.name == "LaserObject(Clone)");
        }
    }
}
