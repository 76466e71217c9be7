namespace TelmeRia.Slot.Slot.Slot124
{
    /// <summary>
    /// A reel nudge: how many positions the reel moves and which way (the sign), which nudging icon
    /// fills the reel, and whether the reel has already been put right after it.
    /// </summary>
    public class Slot124NudgingData
    {
        public int Reel { get; set; }

        public int Direction { get; set; }

        public int IconIndex { get; set; }

        public bool Corrected { get; set; }
    }
}
