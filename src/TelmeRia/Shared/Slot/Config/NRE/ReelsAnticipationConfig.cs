/*
 * Plain settable holder read through IAnticipationConfig. It has no checks or defaults, so any
 * array may be null or of any length, and any number may be zero.
 */
using TelmeRia.Core.BaseGame.Config;

namespace TelmeRia.Shared.Slot.Config.NRE
{
    /// <summary>
    /// Reel anticipation settings of the "anticipationConfig" section; durations in milliseconds.
    /// </summary>
    public class ReelsAnticipationConfig : IAnticipationConfig
    {
        public int AnticipatedSpinSpeed { get; set; }
        public int AcceleratedDuration { get; set; }
        public int[][] AnticipationReels { get; set; }
        public int[] AnticipationIcons { get; set; }
        public int[][] AdditionalAnticipationIcons { get; set; }
        public int[] MinIconsForWin { get; set; }
        public int ContinueDurationAnticipating { get; set; }
        public int ContinueDurationNotAnticipating { get; set; }
    }
}
