// Stand-in for the engine's vertex of a drawn polyline (Monosyne.Graphics.Primitives): a corner of one of the
// line's quads and its colour.
namespace Monosyne.Graphics.Primitives
{
    public struct PolylineVertex
    {
        public PolylineVertex(Vector2D position, Color color)
        {
            Position = position;
            Color = color;
        }

        public Vector2D Position;

        public Color Color;
    }
}
