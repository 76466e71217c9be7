namespace TelmeRia.Slot.SlotCommon.Slot163
{
    /// <summary>
    /// The progressive ids of slot 163: those the chest fills and those the jackpot panel shows.
    /// </summary>
    public class Slot163ProgressiveConfig
    {
        public int[] ChestProgressiveIds { get; set; } = new int[0];
        public int[] JackpotProgressiveIds { get; set; } = new int[0];
    }
}
