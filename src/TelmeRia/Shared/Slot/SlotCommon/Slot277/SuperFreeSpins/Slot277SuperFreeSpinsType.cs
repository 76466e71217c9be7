namespace TelmeRia.Shared.Slot.SlotCommon.Slot277.SuperFreeSpins
{
    /// <summary>
    /// One super free-spin type of slot 277, found by its mode id: the counts its popups show and
    /// the state of the wilds counter.
    /// </summary>
    public class Slot277SuperFreeSpinsType
    {
        public int FreeSpinsType { get; set; }
        public int FreeSpinsCount { get; set; }
        public int BoxesSpinsCount { get; set; }
        public int FreeSpinMultiplierCounter1 { get; set; }
        public int FreeSpinMultiplierCounter2 { get; set; }
        public int FreeSpinMultiplierCounter3 { get; set; }
        public int FreeSpinMultiplierCounter4 { get; set; }
        public string WildsSpinsState { get; set; }
    }
}
