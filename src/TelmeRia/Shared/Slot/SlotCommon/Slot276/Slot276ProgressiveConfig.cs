namespace TelmeRia.Shared.Slot.SlotCommon.Slot276
{
    /// <summary>
    /// The progressive of slot 276: its largest and its starting size.
    /// </summary>
    public class Slot276ProgressiveConfig : ISlot276ProgressiveConfig
    {
        public int MaxProgressSize { get; set; }

        public int DefaultProgressSize { get; set; }
    }
}
