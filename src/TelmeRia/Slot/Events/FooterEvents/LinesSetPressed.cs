namespace TelmeRia.Slot.Events.FooterEvents
{
    /// <summary>
    /// A lines button asks for LineCount lines.
    /// </summary>
    public class LinesSetPressed
    {
        public int LineCount { get; }

        public LinesSetPressed(int lineCount)
        {
            LineCount = lineCount;
        }
    }
}
