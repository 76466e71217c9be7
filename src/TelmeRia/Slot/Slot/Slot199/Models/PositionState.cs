namespace TelmeRia.Slot.Slot.Slot199.Models
{
    /// <summary>
    /// The state (the icon drawn) of one cell of the reels.
    /// </summary>
    public class PositionState
    {
        public int Reel { get; }

        public int State { get; }

        public int Line { get; }

        public PositionState(int reel, int state, int line)
        {
            Reel = reel;
            State = state;
            Line = line;
        }
    }
}
