/*
 * Plain settings for the progressive feature: jackpot progressive ids and timing values, where
 * each min/max pair bounds a range for idle animation times or intervals.
 */
namespace TelmeRia.Slot.SlotCommon.Slot189
{
    public class Slot189ProgressiveConfig
    {
        /// <summary>
        /// new int[1] makes the default a single id of 0.
        /// </summary>
        public int[] JackpotProgressiveIds { get; set; } = new int[1];
        
        public int BonusWinCountingTime { get; set; } = 1000;

        public int ProgressIdleAnimationMinTime { get; set; } = 15000;
        public int ProgressIdleAnimationMaxTime { get; set; } = 17000;

        public int BonusIdleAnimationMinInterval { get; set; } = 5000;

        public int BonusIdleAnimationMaxInterval { get; set; } = 7000;
    }
}
