// Stand-in for the engine's Monosyne.Polyline.PolylineSheet: a set of lines (the pay lines, or the bounds of the
// symbols or reels), by index.
namespace Monosyne.Polyline
{
    public class PolylineSheet
    {
        public PolylineSheet(PolylinePoints[] lines)
        {
            Lines = lines;
        }

        public PolylinePoints[] Lines { get; }
    }
}
