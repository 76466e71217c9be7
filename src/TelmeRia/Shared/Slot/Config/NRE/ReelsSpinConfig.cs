/*
 * Settings for one spin mode, read through ISpinConfig. It has no checks or defaults beyond the
 * language's zero, false and null, so a missing array stays null and callers must allow for that.
 */
using TelmeRia.Core.BaseGame.Config;

namespace TelmeRia.Shared.Slot.Config.NRE
{
    /// <summary>
    /// How the reels start, spin and stop for one kind of spin; durations in milliseconds.
    /// </summary>
    public class ReelsSpinConfig : ISpinConfig
    {
        public int[] InitialIcons { get; set; }
        public int[][] SpinedReels { get; set; }
        public int SpinSpeed { get; set; }
        public bool UseAnticipation { get; set; }
        public int[] Directions { get; set; }
        public int AccelerationDuration { get; set; }
        public int SpinStartDelay { get; set; }
        public int SpinStopDelay { get; set; }
        public int ContinueDuration { get; set; }
        public int NoWinDelay { get; set; }
        public float BlinkDuration { get; set; }
        public int BlinkIterations { get; set; }
        public int[] SymbolReels { get; set; }
        public float ScaleEffectDelta { get; set; }
        public float ScaleEffectFreezeCoef { get; set; }
    }
}
