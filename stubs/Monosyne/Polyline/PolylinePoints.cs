// Stand-in for the engine's Monosyne.Polyline.PolylinePoints: the points of one line, in drawing order.
namespace Monosyne.Polyline
{
    public class PolylinePoints
    {
        public PolylinePoints(PolylinePoint[] points)
        {
            Points = points;
        }

        public PolylinePoint[] Points { get; }
    }
}
