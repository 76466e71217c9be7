namespace TelmeRia.Slot.SlotCommon.Slot125.Config
{
    /// <summary>
    /// Timings of the jackpot panel counters, in milliseconds.
    /// </summary>
    public interface IJackpotConfig
    {
        int JackpotShiftDuration { get; }
        int JackpotCountingDelta { get; }
    }
}
