/*
 * Line geometry in three families: plain, symbol-bound and reel-bound. Each family offers a
 * coloring line, its polyline points and a count; reel-bound lookups also take an icon.
 */
using Monosyne.Polyline;

namespace TelmeRia.Core.Lines
{
    public interface ILineModel
    {
        ColoringLine GetLine(int index);
        PolylinePoints GetLineData(int index);
        int LineCount { get; }

        ColoringLine GetSymbolBoundLine(int index);
        PolylinePoints GetSymbolBoundLineData(int index);
        int SymbolBoundLineCount { get; }

        ColoringLine GetReelBoundLine(int index, int icon);
        PolylinePoints GetReelBoundLineData(int reelIndex, int icon);
        int ReelBoundLineCount { get; }
    }
}
