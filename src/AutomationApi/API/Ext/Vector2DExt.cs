/*
 * Computes the axis-aligned bounding rectangle of a point array, truncating each coordinate to int
 * first; an empty array gives RectangleF.Empty. Example: (1.7,2.2) and (5.9,8.4) give x 1, y 2,
 * width 4, height 6.
 */
using System.Linq;
using Monosyne;

namespace AutomationApi.API.Ext
{
    static class Vector2DExt
    {
        public static RectangleF GetRectangleFromPoints(this Monosyne.Vector2D[] points)
        {
            if (points.Length == 0)
                return RectangleF.Empty;
            var minX = points.Min(p => (int) p.X);
            var minY = points.Min(p => (int) p.Y);

            var width = points.Max(p => (int) p.X) - minX;
            var height = points.Max(p => (int) p.Y) - minY;

            return new RectangleF(minX, minY, width, height);
        }
    }
}
