namespace TelmeRia.Shared.Slot.SlotCommon.Slot277.Scatter
{
    /// <summary>
    /// The scatter game of slot 277: how long the chosen pick stays shown before the popup closes,
    /// in milliseconds.
    /// </summary>
    public class Slot277ScatterGameConfig
    {
        public int ScatterPopupCloseDelay { get; set; }
    }
}
