namespace TelmeRia.Slot.SlotCommon.Slot125.Config
{
    /// <summary>
    /// Timings of the jackpot panel counters, in milliseconds, and how many character cells a counter line
    /// shows beside its digits on the left and on the right (none unless the config says).
    /// </summary>
    public interface IJackpotConfig
    {
        int JackpotShiftDuration { get; }
        int JackpotCountingDelta { get; }
        int VisibleCharactersLeft => 0;
        int VisibleCharactersRight => 0;
    }
}
