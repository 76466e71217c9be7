namespace TelmeRia.Slot.SlotCommon.Slot163
{
    /// <summary>
    /// The coffins of slot 163: icons from ReplaceFromStartId to ReplaceFromEndId (both included)
    /// become ReplaceToId, and WildReelIconId marks a wild reel. Delays are in milliseconds.
    /// </summary>
    public class Slot163RandomWildConfig
    {
        public int ReplaceFromStartId { get; set; }
        public int ReplaceFromEndId { get; set; }
        public int ReplaceToId { get; set; }
        public int WildReelIconId { get; set; }
        public double SubstituteRemoveDelay { get; set; }
        public double DelayBeforeReplaceIcons { get; set; }
        public double CoffinHideDelayPerReel { get; set; }
    }
}
