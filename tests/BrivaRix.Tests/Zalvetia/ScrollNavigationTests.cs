/*
 * Checks two scroll widgets by advancing a Game in fixed ticks until their animations settle.
 * ScrollMoveNavigatorV3 moves a ScrollAreaNode's content offset by a number of 120-wide steps
 * chosen by ScrollMoveType and stays inside the 0 to 1400 range. ReelScrollNode fills a reel from
 * the age gate content and reports the item scrolled to its middle as SelectedName.
 */
using System;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Infra;
using Xunit;
using ZALVETIA.Common.Model.Utils;
using ZALVETIA.Common.UserInterface.Popups.AgeGate;

namespace BrivaRix.Tests.Zalvetia
{
    public class ScrollNavigationTests
    {
        /// <summary>
        /// Thirty 16 ms ticks, about half a second, give every move here time to finish.
        /// </summary>
        private static void Run(Game game)
        {
            for (var i = 0; i < 30; i++) game.Tick(TimeSpan.FromMilliseconds(16));
        }

        [Fact]
        public void TheNavigatorStepsByItsMoveTypeWithinTheScrollRange()
        {
            var game = new Game();
            var area = new ScrollAreaNode(game, new Size(1400, 0));
            var navigator = new ScrollMoveNavigatorV3(area, new Size(120, 0), ScrollMoveType.Two);

            navigator.GoToNext(ScrollMoveType.None);
            Run(game);
            // None falls back to the navigator's own type Two: 2 × 120 = 240.
            Assert.Equal(240, area.ContentOffset.X);

            navigator.GoToPrevious(ScrollMoveType.Five);
            Run(game);
            // Five steps back from 240 would be -360, so the offset stops at 0.
            Assert.Equal(0, area.ContentOffset.X);

            navigator.GoToNext(ScrollMoveType.ToEnd);
            Run(game);
            Assert.Equal(1400, area.ContentOffset.X);
        }

        private class Row : TextScrollNode
        {
            public Row(ContainerNode node) : base(node)
            {
            }

            /// <summary>
            /// Rows ignore their text, so SelectedName comes from the reel content and not from
            /// what a row displays.
            /// </summary>
            public override string Text { set { } }
        }

        [Fact]
        public async Task TheAgeReelStartsOnItsPlaceholderAndSelectsTheItemScrolledToTheMiddle()
        {
            var game = new Game();
            var reel = new ReelScrollNode(game, new AgeGatePopupItemsContent(AgeGatePopupItemsContent.AgeItem));
            await reel.InitializeReelScroll(() => Task.FromResult<TextScrollNode>(new Row(new ContainerNode(game))), new Size(200, 500));

            // Before any scroll the reel selects its placeholder.
            Assert.Equal("AGE", reel.SelectedName);

            reel.ScrollTo(18);
            Run(game);
            Assert.Equal("18", reel.SelectedName);
        }
    }
}
