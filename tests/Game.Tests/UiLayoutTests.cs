/*
 * Checks that a sub-view list places its clones in rows under itself, and that a switching label
 * cycles through its pushed texts on a timer.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class UiLayoutTests : EngineTest
    {
        [Fact]
        public void SubViewListLaysOutClonesOfItsPrefabInRowsUnderItself()
        {
            var list = Placeholders.CreateRoot<UISubViewPrefabList>();
            list.blockCount = 2;
            // The list can already hold instances once created, so the count and the positions are
            // measured past this baseline.
            int onAwake = list.InstanceList.Count;
            list.Create(3);

            var made = list.InstanceList;
            Assert.Equal(onAwake + 3, made.Count);
            Assert.All(made, m => Assert.Same(list.transform, m.transform.parent));
            // With two blocks per row, the three clones sit at -0.5 and 0.5, then wrap to -0.5 on
            // a second row one unit lower.
            Assert.Equal(new[] { -0.5f, 0.5f, -0.5f }, made.Skip(onAwake).Select(m => m.transform.localPosition.x));
            Assert.Equal(new[] { 0f, 0f, -1f }, made.Skip(onAwake).Select(m => m.transform.localPosition.y));
        }

        [Fact]
        public void SwitchingTextShowsTheNextTextAfterItsPauseAndFade()
        {
            var switching = new GameObject("label").AddComponent<SwitchingTextController>();
            var text = switching.GetComponent<tk2dTextMesh>();
            switching.Push("leader");
            switching.Push("skill");
            switching.Restart();
            Assert.Equal("leader", text.text);

            Engine.Frames(150);            // 2.5 s shown
            Assert.Equal("leader", text.text);
            Engine.Frames(11);             // 0.2 s fade out, then the next text
            Assert.Equal("leader", text.text);
            // The text changes after frame 161 and by frame 163.
            Engine.Frames(2);
            Assert.Equal("skill", text.text);
        }
    }
}
