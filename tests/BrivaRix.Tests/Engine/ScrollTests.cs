/*
 * Checks that a ScrollAreaNode using a PalaceScrollToBehavior moves its content toward the
 * requested offset only as frames tick. Each step is reported through Scroll, and ScrollFinished
 * is raised once when the offset is reached.
 */
using System;
using System.Collections.Generic;
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Xunit;
using ZALVETIA.Common.UI.UserInterface.Palace.Behaviors;

namespace BrivaRix.Tests.Engine
{
    public class ScrollTests
    {
        [Fact]
        public void ScrollAreaEasesItsContentToTheAskedOffsetOnTheFrameLoop()
        {
            var game = new Game();
            var area = new ScrollAreaNode(game, new Size(2000, 500));
            var content = new ContainerNode(game) {Id = "strip"};
            area.AddContent(content);
            var offsets = new List<Vector2D>();
            var finished = 0;
            area.Scroll += offsets.Add;
            area.ScrollToBehaviour = new PalaceScrollToBehavior(game.FramePulse);
            area.ScrollToBehaviour.ScrollFinished += () => finished++;

            area.ScrollTo(new Vector2D(800, 0));
            // Twenty 16 ms frames, about 320 ms, leave the scroll unfinished and part-way; twenty
            // more complete it.
            for (var i = 0; i < 20; i++) game.Tick(TimeSpan.FromMilliseconds(16));
            Assert.Equal(0, finished);
            Assert.InRange(area.ContentOffset.X, 1, 799);

            for (var i = 0; i < 20; i++) game.Tick(TimeSpan.FromMilliseconds(16));
            Assert.Equal(1, finished);
            Assert.Equal(new Vector2D(800, 0), area.ContentOffset);
            // A content offset of 800 puts the content at -800 in world space.
            Assert.Equal(new Vector2D(-800, 0), content.CalculateLocalToWorld(Vector2D.Zero));
            // More than two Scroll reports means the offset moved in several steps rather than
            // jumping in one.
            Assert.True(offsets.Count > 2);
        }
    }
}
