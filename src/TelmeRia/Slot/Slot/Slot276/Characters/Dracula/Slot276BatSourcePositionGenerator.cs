/*
 * Produces count distinct random points inside the min–max box. X and Y are drawn separately
 * through RandomUtils, and any point already picked is discarded until the list holds count
 * points. A count of zero returns an empty list.
 */
using System.Collections.Generic;
using Monosyne;
using Monosyne.Ext.Utils;

namespace TelmeRia.Slot.Slot.Slot276.Characters.Dracula
{
#nullable enable
    public class Slot276BatSourcePositionGenerator
    {
        public IList<Vector2D> Generate(int count, (Point, Point) minMaxBound)
        {
            var positions = new List<Vector2D>();
            (Point min, Point max) = minMaxBound;

            while (positions.Count != count)
            {
                var point =
                    new Vector2D(new Vector2D(RandomUtils.Next(min.X, max.X), RandomUtils.Next(min.Y, max.Y)));
                if (!positions.Contains(point)) positions.Add(point);
            }

            return positions;
        }
    }
#nullable disable
}
