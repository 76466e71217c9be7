/*
 * Builds a four-point dance board from preview points, each with a feature type, and checks that
 * DanceBoardMapController finds the next point whose feature id is in a given set.
 */
using System.Collections.Generic;
using Monosyne;
using Monosyne.Scene.V3;
using TelmeRia.Slot.Components.BoardGame;
using Xunit;

namespace BrivaRix.Tests.Jackpot
{
    public class DanceBoardTests
    {
        [Fact]
        public void TheNextFeaturedPointIsFoundByItsFeatureIdAroundTheRing()
        {
            var game = new Game();
            // The feature ids are taken by point index: 0→5, 1→0, 2→7, 3→0.
            var features = new[] {5, 0, 7, 0};
            var points = new List<IDanceBoardPointController>();
            for (var i = 0; i < features.Length; i++)
            {
                points.Add(new DanceBoardPreviewPoint(i, new ContainerNode(game), (DanceBoardFeatureType) features[i]));
            }

            var map = new DanceBoardMapController(points, null);

            // Starting at 0 and looking for 7 gives point 2.
            Assert.Equal(2, map.GetNextPointByTypes(0, new List<int> {7}).Index);
            // Starting at 2 and looking for 5 or 9 finds no 9, so the search has to go past the
            // last point and back to index 0, which holds 5.
            Assert.Equal(0, map.GetNextPointByTypes(2, new List<int> {5, 9}).Index);
        }
    }
}
