namespace TelmeRia.Slot.SlotCommon.Slot179
{
    /// <summary>
    /// The monster book of slot 179: the bonus game that ends it and its timings, in milliseconds.
    /// </summary>
    public class Slot179MonsterBookConfig
    {
        public int LastBonusGameId { get; set; }
        public int WinCountingTime { get; set; }
        public int DragonIdleAnimationMinTime { get; set; }
        public int DragonIdleAnimationMaxTime { get; set; }
    }
}
