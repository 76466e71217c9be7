/*
 * Checks that cash icons show their price times the current bet as currency text, and that a
 * multiplier changes only the icons it lists. The stub icon model builds a static icon holding a
 * price_txt text node and keeps that node by icon index, so the test can read what the controller
 * wrote. The controller subclass only creates plain CashIconItem objects; registering, bet updates
 * and multipliers all come from the base class.
 */
using System.Collections.Generic;
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Shared.Slot.Components;
using Xunit;

namespace BrivaRix.Tests.Slot
{
    public class CashIconsTests
    {
        private class Icons : IIconModel
        {
            private readonly Game _game = new Game();
            public readonly Dictionary<int, AbstractTextRendererNode> Texts = new Dictionary<int, AbstractTextRendererNode>();

            public int IconCount(int reelIndex) => 0;

            public GameComponent Icon(int iconIndex, bool animated = true, int reelIndex = 0)
            {
                // Animated requests get null, and only the static icon carries a text node.
                if (animated)
                    return null;
                var icon = new ContainerNode(_game);
                var text = new AbstractTextRendererNode(_game) { Id = "price_txt" };
                icon.AddChild(text);
                Texts[iconIndex] = text;
                return icon;
            }

            public ISoundPlayerWrapper GetIconSound(int iconIndex) => null;
        }

        private class Controller : CashIconsController<CashIconItem>
        {
            protected override CashIconItem CreateItem(IIconModel iconModel, int iconId, IList<GameComponent> text, double price, string prefix)
            {
                return new CashIconItem(iconId, text, price, prefix);
            }
        }

        [Fact]
        public void AnIconShowsItsPriceTimesTheBetAndAMultiplierReachesOnlyTheListedIcons()
        {
            var icons = new Icons();
            var controller = new Controller();
            controller.RegisterIcon(icons, 11, 5);
            controller.UpdateBet(200);
            // An icon registered after the bet is known is shown at that bet at once.
            controller.RegisterIcon(icons, 12, 2);

            // Icon 11 has price 5 at bet 200, so 5 × 200 = 1,000, shown with a dollar sign and a
            // thousands separator.
            Assert.Equal("$1,000", icons.Texts[11].TextRenderer.Text);
            // Icon 12 has price 2, so 2 × 200 = 400, even though it was registered after the bet
            // was set.
            Assert.Equal("$400", icons.Texts[12].TextRenderer.Text);

            controller.ApplyMultiplier(new List<int> { 12 }, 100, 3);

            var shown = new Dictionary<int, long>();
            foreach (var item in controller.Icons)
                shown[item.IconId] = item.TotalWin;
            // Icon 11 is not in the multiplier's list, so its total stays at 1,000 while icon 12
            // goes from 400 to 600.
            Assert.Equal(1000, shown[11]);
            Assert.Equal(600, shown[12]);
            Assert.Equal("$600", icons.Texts[12].TextRenderer.Text);
        }
    }
}
