namespace TelmeRia.Slot.Slot.Slot124
{
    /// <summary>
    /// A reel nudge: how many positions the reel moves and which way (the sign), and whether the reel
    /// has already been put right after it.
    /// </summary>
    public class Slot124NudgingData
    {
        public int Reel { get; set; }

        public int Direction { get; set; }

        public bool Corrected { get; set; }
    }
}
