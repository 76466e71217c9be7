/*
 * Carries the three polyline sheets Build produces: lines, symbol cells and reels.
 */
using Monosyne.Polyline;

namespace TelmeRia.Slot.LineAllocator.Builders
{
    public class LineModel
    {
        public PolylineSheet LinesData;
        public PolylineSheet SymbolsData;
        public PolylineSheet ReelsData;
    }
}
