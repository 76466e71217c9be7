using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Components.ProgressPanel
{
    /// <summary>
    /// What a progress bonus ended with: the scatter prize the player got, its win and the progressive prize
    /// added to the spin's win.
    /// </summary>
    public class ProgressBonusResult
    {
        public ScatterInfo ScatterInfo { get; set; }

        public long Win { get; set; }

        public double ProgressivePrize { get; set; }

        public bool IsJackpotWon { get; set; }
    }
}
