namespace TelmeRia.Slot.SlotCommon.Slot163
{
    /// <summary>
    /// The special icons of slot 163.
    /// </summary>
    public class Slot163IconsConfig
    {
        public int ScatterIconId { get; set; }
        public int FreeSpinsScatterIconId { get; set; }
        public int ProgressiveIconId { get; set; }
    }
}
