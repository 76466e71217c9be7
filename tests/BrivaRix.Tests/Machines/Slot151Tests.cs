using System.Collections.Generic;
using Monosyne;
using Monosyne.Polyline;
using TelmeRia.Core.Lines;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Helper;
using TelmeRia.Slot.Slot.Slot151.Config;
using TelmeRia.Slot.Slot.Slot151.Jackpot;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot151Tests
    {
        [Fact]
        public void OnlyTheJackpotScatterAndWildMakeAReelAJackpotReel()
        {
            IBaseJackpotHelper helper = new Slot151JackpotHelper();
            // Reel 0 holds the plain scatter and the busted jackpot scatter, reel 1 the jackpot wild.
            var viewReels = new List<List<int>> { new List<int> { 1, 36, 5 }, new List<int> { 7, 24, 3 } };

            Assert.False(helper.IsJackpotIconOnReel(viewReels, 0));
            Assert.True(helper.IsJackpotIconOnLastReel(viewReels));
            Assert.True(helper.IsJackpotIcon(23));
        }

        [Fact]
        public void PayLinesTakeTheWinColourWhileSymbolBoundsStayWhite()
        {
            var winColor = new Color(141, 243, 243);
            var model = new LineModelProbe(winColor).Build();

            Assert.Equal(winColor, model.GetLine(1).Color);
            Assert.Equal(Color.White, model.GetSymbolBoundLine(0).Color);
        }

        private class LineModelProbe : Slot151LineModelProvider
        {
            public LineModelProbe(Color winColor) : base(winColor)
            {
            }

            public ILineModel Build()
            {
                var sheet = new PolylineSheet(new[] { Line(0), Line(1) });
                // One two-line sheet is passed for all three sheet arguments, so pay lines and
                // symbol bounds come from the same points.
                return CreateLineModel(sheet, sheet, sheet, 4f);
            }

            private static PolylinePoints Line(float y)
            {
                // Each line is a horizontal segment from x 0 to x 10 at the given y.
                return new PolylinePoints(new[] { new PolylinePoint(new Vector2D(0, y)), new PolylinePoint(new Vector2D(10, y)) });
            }
        }
    }
}
