using System.Collections.Generic;
using Monosyne;

namespace TelmeRia.Shared
{
    /// <summary>
    /// Grid algorithms over the reels (Point(reel, line)).
    /// </summary>
    public static class AlgorithmUtils
    {
        /// <summary>
        /// The depth of each point from the nearest center: the centers are at 0, the cells around
        /// them (diagonals too) at 1, and so on across the reelCount x lineCount field, as an
        /// explosion spreads in waves (Slot260's chain finder). Points the wave never reaches are
        /// left out.
        /// </summary>
        public static Dictionary<Point, int> GetDepthByPoint(IList<Point> centers, IList<Point> points, int reelCount, int lineCount)
        {
            var depths = new Dictionary<Point, int>();
            var queue = new Queue<Point>();
            foreach (var center in centers)
            {
                if (!depths.ContainsKey(center))
                {
                    depths[center] = 0;
                    queue.Enqueue(center);
                }
            }

            while (queue.Count > 0)
            {
                var point = queue.Dequeue();
                for (var dx = -1; dx <= 1; dx++)
                {
                    for (var dy = -1; dy <= 1; dy++)
                    {
                        var next = new Point(point.X + dx, point.Y + dy);
                        if (next.X < 0 || next.X >= reelCount || next.Y < 0 || next.Y >= lineCount || depths.ContainsKey(next))
                        {
                            continue;
                        }

                        depths[next] = depths[point] + 1;
                        queue.Enqueue(next);
                    }
                }
            }

            var result = new Dictionary<Point, int>();
            foreach (var point in points)
            {
                if (depths.TryGetValue(point, out var depth))
                {
                    result[point] = depth;
                }
            }

            return result;
        }
    }
}
