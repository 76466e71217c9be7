/*
 * Checks scene helpers: centering a scene, detecting a layout-based scene, building diagonal
 * strips of a cell grid and drawing a subset of items.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using TelmeRia.Shared;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class SharedUtilsTests
    {
        [Fact]
        public void ACenteredSceneSharesTheSpaceLeftOnBothSidesOfTheDesignArea()
        {
            var game = new Game();
            var scene = new ContainerNode(game) { BoundingRect = new Rectangle(0, 0, 1000, 500) };

            Utils.CenterScene(scene, game);

            // The margins are equal on each side: 460 + 1000 + 460 across and 290 + 500 + 290
            // down.
            Assert.Equal(new Vector2D(460, 290), scene.TransformModel.Position);
        }

        [Fact]
        public void OnlyASceneWithALayoutGroupAtItsTopIsLayoutBased()
        {
            var game = new Game();
            var plain = new ContainerNode(game);
            var laidOut = new ContainerNode(game);
            // The layout group is a direct child here, while the plain container has no children.
            laidOut.AddChild(new AbstractLayoutGroupNode(game));

            Assert.False(Utils.IsLayoutBased(plain));
            Assert.True(Utils.IsLayoutBased(laidOut));
        }
    
        [Fact]
        public void TheDiagonalStripGroupsTheCellsCountedLineByLineByDiagonalFromTheTopLeft()
        {
            var strip = Utils.GenerateMatrixDiagonalStrip(3, 2, 1);

            // In a grid 3 wide and 2 high numbered from 1, row 0 is 1 2 3 and row 1 is 4 5 6. Each
            // diagonal lists its lower cell first.
            Assert.Equal(new[] { new[] { 1 }, new[] { 4, 2 }, new[] { 5, 3 }, new[] { 6 } }, strip.Select(d => d.ToArray()));
        }

        [Fact]
        public void AShuffleTakesTheCountOfItemsEachAtMostOnce()
        {
            var items = new List<int> { 1, 2, 3, 4, 5 };

            var shuffled = Utils.Shuffle(items, 3);

            Assert.Equal(3, shuffled.Distinct().Count());
            Assert.Subset(new HashSet<int>(items), new HashSet<int>(shuffled));
            // Three distinct items are drawn from the list, and the source list is left unchanged.
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, items);
        }
}
}
