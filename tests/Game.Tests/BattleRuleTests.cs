using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class BattleRuleTests : EngineTest
    {
        [Fact]
        public void DamageIsCutByDefencePerThousandUnlessPenetratingOrHealing()
        {
            Assert.Equal(800, Utility.CalculateDamage(1000, 200, 1f, false));
            Assert.Equal(79, Utility.CalculateDamage(99, 200, 1f, false));
            Assert.Equal(900, Utility.CalculateDamage(1000, 200, 0.5f, false));
            Assert.Equal(1000, Utility.CalculateDamage(1000, 200, 1f, true));
            Assert.Equal(-300, Utility.CalculateDamage(-300, 200, 1f, false));
        }

        [Fact]
        public void AnEnemysThinkScriptFromTheMastersPicksItsSkillByItsRule()
        {
            Placeholders.CreateRoot<SoundManager>();
            Placeholders.CreateRoot<SkillFactory>();
            Placeholders.CreateRoot<MessageManager>();
            Placeholders.CreateRoot<PlayerManager>();
            Placeholders.CreateRoot<MonsterFactory>();
            MasterParser.GetInstance().ParseTask(@"{ ""monster_masters"": [ { ""id"": 200100, ""name"": ""Goblin"", ""enemy_cost"": 2,
                ""think_scripts"": [ { ""id"": 14, ""skill_id"": 3, ""arg"": 100 }, { ""id"": 14, ""skill_id"": 4, ""arg"": 0 } ] } ] }", (t, r) => { });

            MonsterFactory.GetInstance().SetThinkScripts(200100, out EnemyThink[] thinks);

            Assert.IsType<EnemyThinkRandom>(thinks[0]);
            Assert.Equal(3, thinks[0].SkillID);
            Assert.True(thinks[0].IsAction(null, null, null));
            Assert.False(thinks[1].IsAction(null, null, null));
            Assert.Null(thinks[2]);
        }
    }
}
