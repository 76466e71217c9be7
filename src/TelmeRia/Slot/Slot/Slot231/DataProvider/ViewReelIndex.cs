/*
 * Immutable reel and row position of a single cell in the view reels.
 */
namespace TelmeRia.Slot.Slot.Slot231.DataProvider
{
    public class ViewReelIndex
    {
        public int Reel { get; }
        public int Line { get; }

        public ViewReelIndex(int reel, int line)
        {
            Reel = reel;
            Line = line;
        }
    }
}
