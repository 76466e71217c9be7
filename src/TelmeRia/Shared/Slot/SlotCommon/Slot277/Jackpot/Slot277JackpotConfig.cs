namespace TelmeRia.Shared.Slot.SlotCommon.Slot277.Jackpot
{
    /// <summary>
    /// The jackpots of slot 277, from mini to grand, and the offset from a jackpot's id to its
    /// progressive id.
    /// </summary>
    public class Slot277JackpotConfig
    {
        public int MiniJackpotId { get; set; }
        public int MinorJackpotId { get; set; }
        public int MajorJackpotId { get; set; }
        public int MegaJackpotId { get; set; }
        public int GrandJackpotId { get; set; }
        public int JackpotProgressiveIdOffset { get; set; }
    }
}
