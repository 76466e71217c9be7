/*
 * Covers two scene pieces. FramePulseDispatcher runs a queued action only when the game ticks.
 * ScreenManager, when switched to portrait, raises OrientationChanged and swaps the projection's
 * width and height.
 */
using System;
using System.Threading.Tasks;
using Monosyne;
using Slots.Common;
using Slots.Common.Screen;
using Xunit;

namespace BrivaRix.Tests.SlotsCommon
{
    public class FramePulseDispatcherTests
    {
        [Fact]
        public async Task ActionRunsAtTheNextFrame()
        {
            var game = new Game();
            var dispatcher = new FramePulseDispatcher(game.FramePulse);
            var ran = false;

            // At the moment of the call the action has not run; the returned task is awaited only
            // after the tick.
            var done = dispatcher.ToGameThreadAsync(() => ran = true);
            Assert.False(ran);
            game.Tick(TimeSpan.FromMilliseconds(16));

            await done;
            Assert.True(ran);
        }

        [Fact]
        public void TurningTheScreenSwapsTheProjection()
        {
            var screen = new ScreenManager(new Size(1920, 1080));
            GameOrientation? told = null;
            screen.OrientationChanged += o => told = o;

            screen.SetOrientation(GameOrientation.Portrait);

            Assert.Equal(GameOrientation.Portrait, told);
            Assert.True(screen.IsPortraitOrientation);
            // The 1920 by 1080 size, turned to portrait, gives a projection 1080 wide.
            Assert.Equal(1080, screen.Projection.Width);
        }
    }
}
