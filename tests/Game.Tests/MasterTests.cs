/*
 * Parses master JSON through MasterParser and checks the results where the game reads them. The
 * monster and evolution masters are read through PlayerManager, and a campaign's rank range
 * through the other masters. Each test roots the managers before its parse.
 */
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class MasterTests : EngineTest
    {
        /// <summary>
        /// One monster, 101, with its stat ranges, and one evolution from 101 to 102 that takes 101
        /// as its material.
        /// </summary>
        const string Masters = @"{
            ""monster_masters"": [
                { ""id"": 101, ""picture_book_id"": 1, ""name"": ""Slime"", ""rare"": 1, ""tribe"": 2, ""cost"": 3,
                  ""hp_min"": 100, ""hp_max"": 500, ""hp_gamma"": 1.0, ""attack_min"": 10, ""attack_max"": 50, ""attack_gamma"": 1.0,
                  ""defence_min"": 5, ""defence_max"": 25, ""defence_gamma"": 1.0, ""max_level"": 10, ""max_exp"": 1000, ""exp_gamma"": 1.0 }
            ],
            ""evolution_masters"": [
                { ""id"": 1, ""base_monster_mastesrs_id"": 101, ""result_monster_masters_id"": 102, ""cost"": 300,
                  ""material_monster_masters_id_01"": 101 }
            ]
        }";

        [Fact]
        public void ParsedMastersReachTheGameThroughPlayerManager()
        {
            Placeholders.CreateRoot<SoundManager>();
            Placeholders.CreateRoot<SkillFactory>();
            Placeholders.CreateRoot<MessageManager>();
            Placeholders.CreateRoot<PlayerManager>();
            bool done = false;

            // The callback runs before ParseTask returns, since done is checked right after; it is
            // true only on a success state.
            MasterParser.GetInstance().ParseTask(Masters, (transaction, received) => done = transaction.State == eHttpState.Success);

            Assert.True(done);
            MonsterModelMaster slime = PlayerManager.GetMonsterMaster(101);
            Assert.Equal("Slime", slime.Name);
            // The player-side HP max comes from hp_max, 500.
            Assert.Equal(500, slime.PlayeredModel.HP.Max);
            EvolutionMaster evolution = AbstractManager<PlayerManager>.GetInstance().GetEvolutionMaster(101);
            Assert.Equal(102, evolution.EvolutionMonsterId);
            Assert.Equal(101, evolution.Material1);
        }

        [Fact]
        public void APlayerLevelCampaignIsOpenToThePlayersWhoseRankIsInItsRange()
        {
            Placeholders.CreateRoot<SoundManager>();
            Placeholders.CreateRoot<SkillFactory>();
            Placeholders.CreateRoot<MessageManager>();
            Placeholders.CreateRoot<PlayerManager>();
            // Target type 2 bounds the campaign by player rank, 2 to 3; rank 2 needs 100 exp and
            // rank 3 needs 300.
            MasterParser.GetInstance().ParseTask(@"{
                ""player_rank_calc_masters"": [ { ""rank"": 1, ""need_exp"": 0 }, { ""rank"": 2, ""need_exp"": 100 }, { ""rank"": 3, ""need_exp"": 300 } ],
                ""campaign_target_masters"": [ { ""id"": 1, ""target_type"": 2, ""lower_value"": 2, ""upper_value"": 3,
                    ""open_datetime"": ""2000-01-01 00:00:00"", ""close_datetime"": ""2100-01-01 00:00:00"" } ] }", (t, r) => { });
            PlayerModelMaster player = AbstractManager<PlayerManager>.GetInstance().PlayerModel;
            // Now falls inside the campaign's open and close times, so only the rank decides.
            player.ServerTime = Eclair.UnixTime.Now();
            AllOtherMasters masters = AbstractManager<PlayerManager>.GetInstance().OtherMasters;

            // 150 exp is rank 2, within 2 to 3, so the campaign is open.
            player.Exp = 150;
            Assert.True(masters.CheckCampaignEnabled(1));
            // 50 exp is rank 1, below the range, so it is closed.
            player.Exp = 50;
            Assert.False(masters.CheckCampaignEnabled(1));
        }
    }
}
