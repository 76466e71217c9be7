/*
 * Checks how the explosion chain finder groups explosive icons into depths. A test grid holds one
 * UI control per position, and the old model marks the centre as already exploded. The finder
 * returns the icons keyed by depth, starting from 0. Chain builds this setup for a centre and a
 * list of other points.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.API.Model.Machine.Features.ExplosiveIconsFeature;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.Components.MovableIcons;
using TelmeRia.Shared.Slot.SlotCommon.Slot260;
using TelmeRia.Slot.Slot.Slot260.ExplosiveIcons;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot260ExplosionDepthTests
    {
        /// <summary>
        /// Describes a grid of five reels and three lines, with every icon id set to 0.
        /// </summary>
        private sealed class Config : ISlot260RegularConfig
        {
            public int ReelCount => 5;
            public int LineCount => 3;
            public int EmptyIconId => 0;
            public int WildId => 0;
            public int ScatterId => 0;
            public int WildAnimScatterId => 0;
            public int ScatteAnimWildId => 0;
        }

        /// <summary>
        /// Keeps icons in memory by position. Adding at a taken position replaces the icon there,
        /// GetIcon throws for an empty position, and moves finish at once without changing
        /// anything.
        /// </summary>
        private sealed class Icons : IIconMovementController
        {
            private readonly Dictionary<Point, IMovableIcon> _icons = new Dictionary<Point, IMovableIcon>();
            public IList<Point> ExistingPositions => _icons.Keys.ToList();
            public void AddIcon(IMovableIcon icon, Point position)
            {
                // Points reads this position back to identify each returned icon.
                icon.CurrentPosition = position;
                _icons[position] = icon;
            }

            public IMovableIcon GetIcon(Point position) => _icons[position];
            public bool IsExists(Point position) => _icons.ContainsKey(position);
            public Task MoveAsync(Point source, Point target, CancellationToken token) => Task.CompletedTask;
            public void RemoveIcon(Point position) => _icons.Remove(position);
            public void RemoveIcons() => _icons.Clear();
            public void Dispose() { }
        }

        private static IDictionary<int, IList<Slot260ExplosiveIconUiControl>> Chain(Point center, params Point[] others)
        {
            var game = new Game();
            var icons = new Slot260ExplosiveIconMovementController(new Icons());
            foreach (var point in others.Append(center))
            {
                icons.AddIcon(new Slot260ExplosiveIconUiControl(new ControlNode(game) { Blank = true }), point);
            }

            // The centre is activated and exploded with a count of 0. Every other point is still
            // live with a count of 2.
            Slot260ExplosiveIconsItemModel Item(Point p, bool isCenter) => new Slot260ExplosiveIconsItemModel(new IconIndex(p.X, p.Y, 0),
                new ExplosiveIconInfo { Activated = isCenter, Exploded = isCenter, Count = isCenter ? 0 : 2 });
            // The dynamic model lists every point with the centre last, while the old model holds
            // only the centre.
            var dynamicIcons = new Slot260ExplosiveIconsModel(others.Append(center).Select(p => Item(p, false)).ToList());
            var oldIcons = new Slot260ExplosiveIconsModel(new List<Slot260ExplosiveIconsItemModel> { Item(center, true) });
            return new Slot260ExplosionChainFinder(new Config(), icons).GetIconsByDepth(dynamicIcons, oldIcons);
        }

        private static Point[] Points(IList<Slot260ExplosiveIconUiControl> icons) => icons.Select(i => i.CurrentPosition).ToArray();

        [Fact]
        public void TheCentresNeighboursGoFirstAndTheCentreOnlyWhenNoneLiesAroundIt()
        {
            // (1,1) touches the centre diagonally and (2,2) touches (1,1), so they land at depths
            // 0 and 1. Three keys come back, though the contents of depth 2 are not checked.
            var withNeighbours = Chain(new Point(0, 0), new Point(1, 1), new Point(2, 2), new Point(3, 0));
            Assert.Equal(new[] { 0, 1, 2 }, withNeighbours.Keys);
            Assert.Equal(new[] { new Point(1, 1) }, Points(withNeighbours[0]));
            Assert.Equal(new[] { new Point(2, 2) }, Points(withNeighbours[1]));

            var alone = Chain(new Point(0, 0), new Point(2, 1));
            Assert.Equal(new[] { 0, 1 }, alone.Keys);
            // (2,1) does not touch (0,0), so the centre itself fills depth 0 and the lone icon
            // comes next.
            Assert.Equal(new[] { new Point(0, 0) }, Points(alone[0]));
            Assert.Equal(new[] { new Point(2, 1) }, Points(alone[1]));
        }
    }
}
