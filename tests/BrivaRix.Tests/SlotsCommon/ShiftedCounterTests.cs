/*
 * Checks LineCells, which lays out a number as a right-aligned row of text cells inside a holder
 * and rolls the changed digits when the value moves. MakeLine clones twenty text nodes from a 40
 * by 40 sample into a holder 60 high. The tests then read the visible cells from left to right.
 * Separators take half a cell's width, a per-character shift narrows a glyph, a shift rolls only
 * the cells that differ, and a row too wide for the holder is scaled down to fit.
 */
using System.Linq;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.ShiftedCounter;
using Xunit;

namespace BrivaRix.Tests.SlotsCommon
{
    public class ShiftedCounterTests
    {
        private static (LineCells line, ContainerNode holder) MakeLine(int holderWidth, CellPropsProvider props = null)
        {
            var game = new Game();
            var holder = new ContainerNode(game) { BoundingRect = new Rectangle(0, 0, holderWidth, 60) };
            var sample = new BitmapTextNode(game) { BoundingRect = new Rectangle(0, 0, 40, 40) };
            // Twenty clones form the pool the line draws its cells from; Shown counts only the
            // visible ones.
            var texts = CloningTextFieldFactory.Clone(sample, holder, 20);
            // Two Step(150) calls take a shift from start to finish in the test below, where the
            // first one is treated as the halfway point.
            return (new LineCells(new Size(holderWidth, 60), new Size(40, 40), 300, texts, props ?? new CellPropsProvider()), holder);
        }

        private static BitmapTextNode[] Shown(ContainerNode holder) =>
            holder.Children.OfType<BitmapTextNode>().Where(t => t.Visible).OrderBy(t => t.TransformModel.Position.X).ToArray();

        [Fact]
        public void AmountIsLaidOutRightAlignedWithHalfWideSeparators()
        {
            var (line, holder) = MakeLine(400, new CellPropsProvider().WithCellShift('1', 0.25f));

            line.Initialize(1234);

            var shown = Shown(holder);
            Assert.Equal("1,234", string.Concat(shown.Select(t => t.TextRenderer.Text)));
            // widths 30 + 20 + 40 * 3 = 170, ending at the holder's right edge; centred in its height
            Assert.Equal(new[] { 230f, 260f, 280f, 320f, 360f }, shown.Select(t => t.TransformModel.Position.X));
            // (60 - 40) / 2 = 10.
            Assert.All(shown, t => Assert.Equal(10f, t.TransformModel.Position.Y));
        }

        [Fact]
        public void ShiftRollsOnlyTheChangedTail()
        {
            var (line, holder) = MakeLine(400);
            line.Initialize(1234);
            var before = Shown(holder);

            // Only the last two digits change, 34 to 40, so the old and new versions of those two
            // cells move while the rest stay put.
            var action = line.GetShiftAction(1240);
            action.Step(150);

            // halfway: the two new cells come up from below, the two old ones leave upwards
            var moving = holder.Children.OfType<BitmapTextNode>().Where(t => t.Visible && t.TransformModel.Position.Y != 10f).ToList();
            Assert.Equal(4, moving.Count);
            // Two of the four moving cells are expected at Y 30, half a cell below the resting row
            // at 10.
            Assert.Equal(2, moving.Count(t => t.TransformModel.Position.Y == 30f));

            action.Step(150);

            var after = Shown(holder);
            Assert.Equal("1,240", string.Concat(after.Select(t => t.TextRenderer.Text)));
            // The first three cells (the 1, the comma and the 2) are the same node objects before
            // and after, so unchanged cells are not replaced.
            Assert.Equal(before.Take(3), after.Take(3));
            Assert.All(after, t => Assert.Equal(10f, t.TransformModel.Position.Y));
            Assert.Equal(1240, line.Value);
        }

        [Fact]
        public void LineWiderThanTheHolderShrinks()
        {
            var (line, holder) = MakeLine(100);

            line.Initialize(12345);

            var shown = Shown(holder);
            // 40 * 5 + 20 = 220 wide into 100
            Assert.All(shown, t => Assert.Equal(100f / 220f, t.TransformModel.Scale.X, 4));
            Assert.Equal(0f, shown[0].TransformModel.Position.X, 3);
        }
    }
}
