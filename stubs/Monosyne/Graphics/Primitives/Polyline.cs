// Stand-in for the engine's Monosyne.Graphics.Primitives.Polyline: a line through points, drawn Width wide as one
// quad a segment. Each quad has four vertices, two a point: the point moved half the width to either side of the
// segment; a closed line has a segment back from the last point to the first.
using System;
using Monosyne.Polyline;

namespace Monosyne.Graphics.Primitives
{
    public class Polyline
    {
        public Polyline(PolylinePoint[] points, float width, bool closed = false)
        {
            Width = width;
            var segments = points.Length < 2 ? 0 : closed ? points.Length : points.Length - 1;
            Vertices = new PolylineVertex[segments * 4];
            for (var i = 0; i < segments; i++)
            {
                PolylinePoint from = points[i], to = points[(i + 1) % points.Length];
                var along = to.Point - from.Point;
                var length = (float) System.Math.Sqrt(along.X * along.X + along.Y * along.Y);
                var side = length > 0 ? new Vector2D(-along.Y, along.X) * (width / 2 / length) : Vector2D.Zero;
                Vertices[i * 4] = new PolylineVertex(from.Point + side, from.Color);
                Vertices[i * 4 + 1] = new PolylineVertex(from.Point - side, from.Color);
                Vertices[i * 4 + 2] = new PolylineVertex(to.Point + side, to.Color);
                Vertices[i * 4 + 3] = new PolylineVertex(to.Point - side, to.Color);
            }
        }

        public float Width { get; }

        public PolylineVertex[] Vertices { get; }
    }
}
