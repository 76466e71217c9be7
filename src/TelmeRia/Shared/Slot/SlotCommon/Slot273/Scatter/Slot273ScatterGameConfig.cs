namespace TelmeRia.Shared.Slot.SlotCommon.Slot273.Scatter
{
    /// <summary>
    /// The scatter game of slot 273: its button count, the active game zone that becomes the
    /// selected scatter's id, the mystery pack and the nodes and state prefix it shows its win
    /// with, and how long the result stays shown before the popup closes, in milliseconds.
    /// </summary>
    public class Slot273ScatterGameConfig
    {
        public int ButtonCount { get; set; }
        public int ActiveGameZone { get; set; }
        public int MysteryPack { get; set; }
        public string MysteryId { get; set; }
        public string WinTextId { get; set; }
        public int ScatterPopupCloseDelay { get; set; }
    }
}
