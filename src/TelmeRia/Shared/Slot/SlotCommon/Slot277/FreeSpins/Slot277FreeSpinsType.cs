using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot277.FreeSpins
{
    /// <summary>
    /// One free-spin type of slot 277, found by its mode id: its starting multiplier, its fake
    /// reels (a list of lines) and the states its scatter popup, top panel and end popup show.
    /// </summary>
    public class Slot277FreeSpinsType
    {
        public int FreeSpinsType { get; set; }
        public double DefaultFreeSpinsMultiplier { get; set; }
        public List<List<int>> FakeReels { get; set; } = new List<List<int>>();
        public string ScatterPopupState { get; set; }
        public string TopPanelState { get; set; }
        public string EndFreeSpinsPopupState { get; set; }
    }
}
