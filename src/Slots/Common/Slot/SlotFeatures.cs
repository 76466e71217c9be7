namespace Slots.Common.Slot
{
    /// <summary>
    /// The extra-win screens a slot plugin shows: a big win or mega win is announced only when enabled here.
    /// </summary>
    public class SlotFeatures
    {
        public bool IsBigWinEnabled { get; set; }

        public bool IsMegaWinEnabled { get; set; }
    }
}
