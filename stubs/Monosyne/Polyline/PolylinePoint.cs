// Stand-in for the engine's Monosyne.Polyline.PolylinePoint: a point of a drawn line and the colour it has there.
namespace Monosyne.Polyline
{
    public struct PolylinePoint
    {
        public PolylinePoint(Vector2D point)
            : this(point, Color.White)
        {
        }

        public PolylinePoint(Vector2D point, Color color)
        {
            Point = point;
            Color = color;
        }

        public Vector2D Point;

        public Color Color;
    }
}
