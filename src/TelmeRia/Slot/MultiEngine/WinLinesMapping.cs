namespace TelmeRia.Slot.MultiEngine
{
    /// <summary>
    /// The win lines of one engine among the lines of the whole spin response: Count lines from line
    /// index Offset on, which the engine numbers from 0. Wrong maps no line, for engines without
    /// win lines.
    /// </summary>
    public class WinLinesMapping
    {
        public static readonly WinLinesMapping Wrong = new WinLinesMapping(0, 0);

        public int Offset { get; }
        public int Count { get; }

        public WinLinesMapping(int offset, int count)
        {
            Offset = offset;
            Count = count;
        }

        public bool Contains(int lineIndex)
        {
            return lineIndex >= Offset && lineIndex < Offset + Count;
        }

        public int ToEngineLineIndex(int lineIndex)
        {
            return lineIndex - Offset;
        }
    }
}
