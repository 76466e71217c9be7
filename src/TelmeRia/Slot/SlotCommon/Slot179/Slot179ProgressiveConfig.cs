namespace TelmeRia.Slot.SlotCommon.Slot179
{
    /// <summary>
    /// The chests and diamonds of slot 179: the denomination icons (by chest id) and their fakes,
    /// the diamonds of a full progress, the plain icons, the progressive ids and the chance of a
    /// good fortune. Times are in milliseconds.
    /// </summary>
    public class Slot179ProgressiveConfig
    {
        public int[] DenominationIcons { get; set; } = new int[0];
        public int[] DenominationFakeIcons { get; set; } = new int[0];
        public int[] FullProgressDiamondIcons { get; set; } = new int[0];
        public int[] RegularIcons { get; set; } = new int[0];
        public int ChestProgressiveId { get; set; }
        public int[] JackpotProgressiveIds { get; set; } = new int[0];
        public float GoodFortuneProbability { get; set; }
        public int BonusWinCountingTime { get; set; }
        public int ProgressIdleAnimationMinTime { get; set; }
        public int ProgressIdleAnimationMaxTime { get; set; }
    }
}
