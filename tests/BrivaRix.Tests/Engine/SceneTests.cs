/*
 * Checks how Slot276FlightTargetsProvider finds flight target nodes in the slot scene it gets from
 * an ISlotSceneProvider. In a blank scene it creates the holder container and the target on the
 * first lookup and returns the same node after that. In a built scene it only searches, and
 * returns null for a target that is not there.
 */
using System.Collections.Generic;
using Monosyne;
using Monosyne.Scene.V3;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot276.Progressive;
using Xunit;

namespace BrivaRix.Tests.Engine
{
    public class SceneTests
    {
        /// <summary>
        /// Hands the provider a chosen slot scene; the game and sound scenes are null.
        /// </summary>
        private sealed class SceneProvider : ISlotSceneProvider
        {
            public ContainerNode SlotScene { get; set; }
            public ContainerNode GameScene => null;
            public ContainerNode SoundScene => null;
        }

        [Fact]
        public void LoadedSceneGrowsTheNodesTheGameLooksUp()
        {
            var scene = new ControlNode(new Game()) {Id = "slot", Blank = true};
            var provider = new Slot276FlightTargetsProvider(new List<int> {3, 5}, new SceneProvider {SlotScene = scene});

            var target = provider.GetFlightTargetByFeatureId(5);

            Assert.Equal("flight_5", target.Id);
            Assert.Equal("flight_target_holders", target.Parent.Id);
            Assert.Same(scene, target.Parent.Parent);
            // A second lookup returns the same node, and the scene still has one holder child, so
            // nodes are not made twice.
            Assert.Same(target, provider.GetFlightTargetByFeatureId(5));
            Assert.Single(scene.Children);
        }

        [Fact]
        public void BuiltSceneIsWalkedDepthFirstAndMissingNodesAreNotMade()
        {
            var game = new Game();
            var scene = new ControlNode(game);
            var holders = new ContainerNode(game) {Id = "flight_target_holders"};
            var target = new ControlNode(game) {Id = "flight_3"};
            holders.Add(target);
            // The background container is added first, so the search has to pass over it to reach
            // the holders and their target.
            scene.Add(new ContainerNode(game) {Id = "background"});
            scene.Add(holders);
            var provider = new Slot276FlightTargetsProvider(new List<int> {3, 4}, new SceneProvider {SlotScene = scene});

            Assert.Same(target, provider.GetFlightTargetByFeatureId(3));
            // Feature 4 is in the provider's list, but since no flight_4 node exists in this built
            // scene the lookup gives null.
            Assert.Null(provider.GetFlightTargetByFeatureId(4));
        }
    }
}
