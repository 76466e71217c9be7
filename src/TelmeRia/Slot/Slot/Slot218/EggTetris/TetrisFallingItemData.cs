/*
 * Describes one falling egg for the animation handlers: its column, its line in the view reels,
 * the field line it settles on, and the icon id taken from the reel.
 */
namespace TelmeRia.Slot.Slot.Slot218.EggTetris
{
    public class TetrisFallingItemData
    {
        public TetrisFallingItemData(int column, int startLine, int endLine, int iconIndex)
        {
            Column = column;
            StartLine = startLine;
            EndLine = endLine;
            IconIndex = iconIndex;
        }
        
        public int Column { get; }
        public int StartLine { get; }
        public int EndLine { get; }
        public int IconIndex { get; }
    }
}
