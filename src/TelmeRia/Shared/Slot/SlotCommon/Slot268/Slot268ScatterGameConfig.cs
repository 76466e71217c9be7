namespace TelmeRia.Shared.Slot.SlotCommon.Slot268
{
    /// <summary>
    /// The scatter game of slot 268: the wait before it starts, in milliseconds.
    /// </summary>
    public class Slot268ScatterGameConfig
    {
        public int DelayBeforeScatterGame { get; set; }
    }
}
