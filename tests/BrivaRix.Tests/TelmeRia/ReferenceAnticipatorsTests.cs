/*
 * Checks that the reference anticipator activator takes an anticipator out of its scene and shows
 * it once across several reels. It also checks that each reel's placement comes from the engine's
 * symbol width plus an offset.
 */
using System.Collections.Generic;
using Monosyne;
using Monosyne.Components;
using Monosyne.Events;
using Monosyne.Scene.V3;
using ReelsEngine;
using TelmeRia.Core;
using TelmeRia.Slot.ReferenceAnticipators;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class ReferenceAnticipatorsTests
    {
        /// <summary>An engine that knows its symbol size without building its reels.</summary>
        private class SizedEngine : ReelEngine
        {
            public SizedEngine(Game game, IReelsConfig config) : base(game, null, null, null, config, null)
            {
                CreateInternalConfig(config);
            }
        }

        [Fact]
        public void AnAnticipatorIsWrappedOutOfItsSceneAndShownOncePerReel()
        {
            var game = new Game();
            var scene = new ContainerNode(game);
            var anticipator = new ControlNode(game);
            scene.AddChild(anticipator);
            var posted = new List<string>();
            anticipator.StateMachine.EventPosted += e => posted.Add(((ParamEvent<string>) e).Param);
            var render = new ReferenceAnticipatorsRender(scene);
            // Only icon 5 has an anticipator, and the offset adds 10 to the X of each placement.
            var activator = new ReferenceAnticipatorsActivator(new Dictionary<int, GameComponent> {{5, anticipator}},
                new AnimationNameConvention(), render, new Vector2D(10, 0))
            {
                Engine = new SizedEngine(game, new DefaultReelsConfig(Vector2D.Zero, new Vector2D(1000, 300), new Vector2D(200, 100), 5, 3))
            };

            activator.Start(2, 0, 5, 0);
            activator.Start(3, 0, 5, 0);
            // Icon 4 has no anticipator, so reel 1 gets nothing.
            activator.Start(1, 0, 4, 0);

            // The wrapper took the node from the scene; one start reaches it for both reels.
            Assert.NotSame(scene, anticipator.Parent);
            Assert.Equal(new[] {"show"}, posted);
            // The config's cells are 200 by 100 (5 × 200 = 1000 wide), so reel 2 sits at 2 × 200 +
            // 10 = 410 and reel 3 at 3 × 200 + 10 = 610.
            Assert.Equal(new[] {410f, 610f}, render.Anticipators.ConvertAll(a => a.Position.X));
        }
    }
}
