/*
 * Checks that a composite anticipator passes start and end on to two dispose anticipators, each
 * holding one overlay in a shared container. Ending must remove both overlays from the container
 * and dispose them. Each overlay records the calls it receives, so the test can see that the
 * dispose anticipator passes them on in order.
 */
using System.Collections.Generic;
using Monosyne;
using Monosyne.Scene.V3;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.Slot.Anticipation.ReelAnticipator;
using Xunit;

namespace BrivaRix.Tests.Shared
{
    public class ReelAnticipatorsTests
    {
        /// <summary>
        /// Serves as a scene node that the dispose anticipator can remove and also as an
        /// anticipator, so it can record the start and end calls passed on to it.
        /// </summary>
        private class Overlay : ContainerNode, IReelAnticipator
        {
            public readonly List<string> Calls = new List<string>();

            public Overlay(Game game) : base(game)
            {
            }

            public void StartAnticipation() => Calls.Add("start");

            public void EndAnticipation() => Calls.Add("end");
        }

        [Fact]
        public void TheOverlayLeavesItsContainerDisposedWhenAnticipationEnds()
        {
            var game = new Game();
            var container = new ContainerNode(game);
            var first = new Overlay(game);
            var second = new Overlay(game);
            container.AddChild(first);
            container.AddChild(second);
            var anticipator = new CompositeReelAnticipator(new List<IReelAnticipator>
            {
                new DisposeReelAnticipator<Overlay>(container, first),
                new DisposeReelAnticipator<Overlay>(container, second),
            });

            anticipator.StartAnticipation();
            // Starting removes nothing, so both overlays are still children here.
            Assert.Equal(2, container.Children.Count);
            anticipator.EndAnticipation();

            Assert.Empty(container.Children);
            Assert.True(first.IsDisposed && second.IsDisposed);
            Assert.Equal(new[] { "start", "end" }, second.Calls);
        }
    }
}
