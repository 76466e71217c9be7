using System.Collections.Generic;
using Monosyne;
using TelmeRia.Shared;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot260ExplosionDepthTests
    {
        [Fact]
        public void DepthGrowsByOneRingAroundTheNearestCentreAndStopsAtTheField()
        {
            var centers = new List<Point> { new Point(0, 0), new Point(4, 2) };
            var points = new List<Point> { new Point(1, 1), new Point(2, 2), new Point(3, 0), new Point(2, 0), new Point(9, 9) };

            var depths = AlgorithmUtils.GetDepthByPoint(centers, points, 5, 3);

            Assert.Equal(1, depths[new Point(1, 1)]);
            Assert.Equal(2, depths[new Point(2, 2)]);
            Assert.Equal(2, depths[new Point(3, 0)]);
            Assert.Equal(2, depths[new Point(2, 0)]);
            Assert.False(depths.ContainsKey(new Point(9, 9)));
        }
    }
}
